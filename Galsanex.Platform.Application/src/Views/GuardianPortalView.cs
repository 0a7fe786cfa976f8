/*
 * Defines the guardian portal: its tab list, the logged-in person as main item, and two extra
 * states reached through its own tabs. The General Info and Student Progress tabs target this same
 * view with the Info and StudentProgress commands, which match the StateConfiguration properties
 * of the same names; each state names a layout command that matches a LayoutConfiguration
 * property, InfoForm or StudentProgressForm. Several tabs are added only when the admin mode flag
 * is set or the current user has an admitted student for the current super term, and the Student
 * Progress subtabs depend on client settings read on each build.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// a Person Portal
    /// </summary>
    public partial class GuardianPortalView : PortalViewBase
    {
        /// <summary>
        /// The names of this portal's data fields and the commands of its states and layouts.
        /// </summary>
        public static class View
        {
            /// <summary>
            /// Only PersonID and PersonTitle go into the portal's DataFields; GeneralInfo is
            /// requested by the InfoForm layout alone.
            /// </summary>
            public enum Fields { PersonID, PersonTitle, GeneralInfo }
            public static class ViewCommand
            {
                /// <summary>
                /// Info and StudentProgress are state commands; InfoForm and StudentProgressForm
                /// are the layout commands those states point to.
                /// </summary>
                public const string Info = "INFO", InfoForm = "INFOFORM", StudentProgress = "STUDENTPROGRESS", StudentProgressForm = "STUDENTPROGRESSFORM";
            }
        }

        #region ViewFields

        /// <summary>
        /// PersonID
        /// </summary>
        [DataField()]
        public Guid PersonID { get; set; }
        /// <summary>
        /// PersonTitle
        /// </summary>
        [DataField()]
        public string PersonTitle { get; set; }
        /// <summary>
        /// GeneralInfo
        /// </summary>
        [DataField()]
        [DoNotEncode]
        public string GeneralInfo { get; set; }

        #endregion
        #region Definitions

        /// <summary>
        /// defines this portal
        /// </summary>
        public override string IntroSnippetCode { get { return Snippet.App.PortalGuardianIntro.ToString(); } set { base.IntroSnippetCode = value; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override bool ForceLaunchTarget { get { return true; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override List<PortalItem> TopTabs
        {
            get
            {
                List<PortalItem> lst;
                // Tabs appear in the order they are added; the first three are always present, two
                // of them flagged with WithDontShowByDefault.
                lst = new List<PortalItem>
                {
                    new PortalItem(new Guid("B1FE56B2-E140-46B9-882E-FDBBEDCBBFD8"), "Children", typeof(GuardianView.NiceView), "WARDS"),
                    new PortalItem(new Guid("110D2621-848E-491D-9021-4F74534591EA"), "Outstanding Forms", typeof(MultiPartFormInstanceView.NiceView), Person.Portal.Commands.FORGUARDIAN.ToString()).WithDontShowByDefault(),
                    new PortalItem(new Guid("3A44BA0C-8D68-4B45-9D29-AB0B80415BEA"), "Requests for Information", typeof(MultiPartFormRequestView.NiceView), Person.Portal.Commands.FORLOGGEDIN.ToString()).WithDontShowByDefault()
                };
                // Documents is added unconditionally, right after the three list-initializer tabs.
                lst.Add(new PortalItem(new Guid("1A8DAB23-59FA-409C-93DB-2E2C695E4F0A"), "Documents", typeof(DocumentView.NiceView), Person.Portal.Commands.FORGUARDIANS.ToString()));
                // InAdminMode short-circuits the check; otherwise the same admitted-student test
                // runs separately here and in the two later blocks, so it may be called up to
                // three times per build.
                if (InAdminMode || Guardian.App.CurrentUserHasAddmitedStudentForCurrentSuperTerm()) // only show if currently admitted child
                {
                    // SnippetCode is set by object initializer, after the constructor has already
                    // applied any cached title and Active flag.
                    lst.Add(new PortalItem(new Guid("0F0C567C-1E7E-44F8-8FAC-24BF10DEFC36"), "School Directory", typeof(SchoolDirectoryView), Person.Portal.Commands.MAIN.ToString()) { SnippetCode = Snippet.App.PortalStudentDirectory.ToString() });
                }
                if (InAdminMode || Guardian.App.CurrentUserHasAddmitedStudentForCurrentSuperTerm()) // only show if currently admitted child
                {
                    lst.Add(new PortalItem(new Guid("C90FCD6C-2146-4E94-90ED-83EC0250749E"), "Student List", typeof(SchoolDirectoryView), SchoolDirectoryView.View.ViewCommand.GuardianList) { SnippetCode = Snippet.App.PortalStudentList.ToString() });
                    lst.Add(new PortalItem(new Guid("d86c7884-9c1c-4875-877b-c3a078741691"), "Student List By Parent Program", typeof(SchoolDirectoryView), SchoolDirectoryView.View.ViewCommand.ByParentProgramList) { SnippetCode = Snippet.App.PortalStudentListByParentProgram.ToString() });
                }
                // Targets this view with the StudentProgress command, so selecting it resolves to
                // the StudentProgress state and its StudentProgressForm layout.
                lst.Add(new PortalItem(new Guid("F2BDB924-E2D2-4089-8251-17936BA312C4"),"Student Progress", typeof(GuardianPortalView), GuardianPortalView.View.ViewCommand.StudentProgress) { SnippetCode = Snippet.App.PortalStudentProgress.ToString() });
                if (InAdminMode || Guardian.App.CurrentUserHasAddmitedStudentForCurrentSuperTerm()) // only show if currently admitted child
                {
                    // Opens EmployeeView.NiceView with the FORPORTAL command, under the same gate
                    // as the directory tabs.
                    lst.Add(new PortalItem(new Guid("EAF45F1D-B3B7-4D1A-A6F9-8E7465A59B8B"),"Directory (Other)", typeof(EmployeeView.NiceView), Person.Portal.Commands.FORPORTAL.ToString()));
                }
                lst.Add(new PortalItem(new Guid("6E8351E4-22D8-42F9-B637-06296C847990"), "My Contracts", typeof(LeadContractView), Person.Portal.Commands.FORLOGGEDIN.ToString()));
                // Same pattern as Student Progress, leading to the Info state and InfoForm layout.
                lst.Add(new PortalItem(new Guid("43585E1F-103C-49CC-A3F6-89B989CBFDCF"), "General Info", typeof(GuardianPortalView), GuardianPortalView.View.ViewCommand.Info) { SnippetCode = Snippet.App.PortalGuardianGeneralInfo.ToString() });
                return lst;
            }
        }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override List<string> DataFields { get { return new List<string>() { View.Fields.PersonID.Name(), View.Fields.PersonTitle.Name() }; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override MethodConfiguration MainItemMethod
        {
            get
            {
                // Built fresh on each read; p is unused and the lambda returns whatever the lookup
                // gives, including null.
                return MethodConfiguration.LambdaMethod(
                    (p) =>
                    {
                        // The person object becomes the main item; TopTemplate reads its
                        // PersonTitle.
                        var q = Person.App.GetLoggedInPerson();
                        return q;
                    }
                );
            }
        }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override string TopTemplate { get { return "<h2>{{PersonTitle}}</h2>"; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override string SecureWithApplicationRole { get { return Person.ApplicationRolesCore.GUARDIAN.ToString(); } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override string MustHaveRole { get { return null; } }

        #endregion
        #region StateConfigurations

        /// <summary>
        /// Info
        /// </summary>
        public StateConfiguration Info
        {
            get
            {
                // Command is the key this state answers to and LayoutCommand names the layout
                // used, here InfoForm.
                return new StateConfiguration
                {
                    Command = View.ViewCommand.Info,
                    LayoutCommand = View.ViewCommand.InfoForm,
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // A missing snippet yields an empty string so the template still gets
                            // a GeneralInfo value.
                            var snippet = Snippet.App.Get(Snippet.App.PortalGuardianGeneralInfo);
                            // Wrapped in a one-element list with a member named GeneralInfo,
                            // matching the single field InfoForm asks for.
                            return new List<object> { new { GeneralInfo = snippet == null ? "" : snippet.Html } };
                        }
                    )
                };
            }
        }
        /// <summary>
        /// StudentProgress
        /// </summary>
        public StateConfiguration StudentProgress
        {
            get
            {
                return new StateConfiguration
                {
                    Command = View.ViewCommand.StudentProgress,
                    LayoutCommand = View.ViewCommand.StudentProgressForm,
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // Returns the incoming parameter unchanged, so this state adds no data
                            // of its own.
                            return p;
                        }
                    )
                };
            }
        }
        /// <summary>
        /// The layout configuration used to render the Info state.
        /// </summary>
        public LayoutConfiguration InfoForm
        {
            get
            {
                // The layout fetches only GeneralInfo and renders it through a single template
                // field with no further markup.
                return new FormConfiguration
                {
                    LayoutCommand = View.ViewCommand.InfoForm,
                    DataFields = new List<string> { View.Fields.GeneralInfo.Name() },
                    Items = new List<LayoutFieldConfiguration> {
                            FieldConfiguration.TemplateField(  "{{GeneralInfo}}")
                        }
                };
            }
        }
        /// <summary>
        /// HasStudentProgress
        /// </summary>
        public bool HasStudentProgress
        {
            get
            {
                // True when either the student course calendar or the teacher gradebook client
                // setting is on; both are read at every access.
                return PortalStudentCourseCalendarActive.GetValue() || PortalTeacherGradebookActive.GetValue();
            }
        }

        #region StudentProgressForm
        /// <summary>
        /// The layout configuration used to render the StudentProgress state.
        /// </summary>
        public LayoutConfiguration StudentProgressForm
        {
            get
            {
                // Subtabs for the Student Progress state, listed in display order.
                var tabs = new List<LayoutFieldConfiguration>();

                

                // Student Reports has no visibility predicate, unlike the three tabs after it.
                tabs.Add(
                    SubviewConfiguration.WithPortalTab(new Guid("5C4F5D7D-C4E2-44A5-8AB8-125FDB091649"),null, "Student Reports", typeof(DocumentView.NiceView), "GUARDIANSTUDENTREPORTS")
                );

                // The lambda reads the client setting whenever it is evaluated, hiding this tab
                // while the course calendar setting is off.
                tabs.Add(
                    SubviewConfiguration.WithPortalTab(new Guid("3EE7485C-FCA5-4D68-831C-A2195323D000"), "This tab only shows when Student Course Calendar Active is checked in Client Settings", "Course Calendar", (typeof(GuardianStudentsCalendar)), "POPULATE", ((x) => PortalStudentCourseCalendarActive.GetValue()))
                );

                // Shares the gradebook setting with the Assessment Snapshots tab, so the two
                // appear or disappear together.
                tabs.Add(
                    SubviewConfiguration.WithPortalTab(new Guid("357977F3-59AC-4D73-8105-7B75F593AE6E"), "This tab only shows when 'Make Gradebook Tools Active in Teacher Portal' is checked in Client Settings", "Assignment Calendar", typeof(GuardianStudentAssignmentCalendar), "POPULATE", ((x) => PortalTeacherGradebookActive.GetValue()))
                );
                
                tabs.Add(
                    SubviewConfiguration.WithPortalTab(new Guid("B1E8C764-E55A-409A-A065-A89C66E9E233"),"This tab only shows 'Make Gradebook Tools Active in Teacher Portal' is checked in Client Settings", "Assessment Snapshots", typeof(GradebookStudentProgressView.NiceView), Person.Portal.Commands.FORGUARDIAN.ToString(), ((x) => PortalTeacherGradebookActive.GetValue()))
                );

                // items holds the form's top-level entries: an optional intro followed by the tab
                // container.
                var items = new List<LayoutFieldConfiguration>();

                var introHtml = Snippet.App.GetHtml(Snippet.App.PortalStudentProgress);
                // The intro field is skipped when the snippet HTML is null or empty, so the tabs
                // become the first item.
                if (!string.IsNullOrEmpty(introHtml))
                {
                    items.Add(FieldConfiguration.TemplateField(introHtml));
                }

                // All subtabs go into one TabConfiguration, so they render as a single tab strip
                // below any intro.
                items.Add(new TabConfiguration
                {

                    Items = tabs
                });
                
                

                // Username is requested by name (a Person field) rather than from this view's
                // fields.
                return new FormConfiguration
                {
                    LayoutCommand = View.ViewCommand.StudentProgressForm,
                    DataFields = new List<string> { "Username", },
                    Items = items
                };
            }
        }

        #endregion
        #endregion
    }

}
