/*
 * Describes the portal page for the ADVISOR application role. It has a fixed intro snippet, an
 * empty top template and a set of tabs that is built again on every read of TopTabs. The main item
 * comes from Person.App.GetLoggedInPerson, which is invoked by name. The names in DataFields match
 * the three [DataField] properties, so those values of the person are exposed. The class carries
 * [DoNotCacheView].
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    [DoNotCacheView]
    public class AssociatePortalView : PortalViewBase
    {
        [DataField]
        public Guid PersonID { get; set; }

        [DataField]
        public string Firstname { get; set; }

        [DataField]
        public string Lastname { get; set; }

        /// <summary>
        /// The getter returns the constant code whatever is assigned. The setter only forwards the
        /// value to the base property, so reading this property never gives back what was set.
        /// </summary>
        public override string IntroSnippetCode
        {
            get
            {
                return "portal.associate.intro";
            }
            set
            {
                base.IntroSnippetCode = value;
            }
        }

        public override bool ForceLaunchTarget
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each read builds a new list of eight tabs. The two course tabs share
        /// CourseJoinTeacherView.NiceView and differ only by command, ASSOCIATETODAY versus
        /// ASSOCIATEPAST.
        /// </summary>
        public override List<PortalItem> TopTabs
        {
            get
            {
                var l = new List<PortalItem>()

                {
                    new PortalItem(new Guid("BBB894D9-7CA7-417D-B4F5-A8EB2FAEE1DD"), "Current Courses", typeof(CourseJoinTeacherView.NiceView),"ASSOCIATETODAY"),
                    new PortalItem(new Guid("E67BD80A-51BB-42DA-8C4E-B05C539BBD9A"), "Past Courses", typeof(CourseJoinTeacherView.NiceView), "ASSOCIATEPAST"),

                };

               
                // The three SchoolDirectoryView tabs also share one view type and are told apart
                // by command (MAIN, LIST, ByParentProgramList). Each has its own snippet code as
                // the fifth argument.
                l.Add(new PortalItem(new Guid("7C422998-5B36-45CB-904B-5C34AA54B7EC"), "School Directory", typeof(SchoolDirectoryView), "MAIN","portal.studentdirectory"));
                l.Add(new PortalItem(new Guid("CDE5DC63-FF33-4032-9424-218E54F9B0B1"), "Student List", typeof(SchoolDirectoryView), "LIST", "portal.studentlist"));
                l.Add(new PortalItem(new Guid("FBE1A859-4DD4-43BA-9104-B269318C7FFD"), "Student List By Parent Program", typeof(SchoolDirectoryView), "ByParentProgramList","portal.studentlistbyparentprogram"));
                l.Add(new PortalItem(new Guid("2B537615-3063-41B7-9344-4FACA34095E1"), "Directory (Other)", typeof(EmployeeView.NiceView), "FORPORTAL"));
                l.Add(new PortalItem(new Guid("D756A995-023E-4EB4-ABD6-E23F83454A71"), "Daily Attendance", typeof(AttendanceView),"DAILYATTENDANCEFORASSOCIATE"));

                l.Add(new PortalItem(new Guid("B1495464-08C0-4E32-8AC2-6537BD1A2FA8"), "Resource Calendar", typeof(ResourceCalendar), "POPULATE"));

                return l;
            }
        }

        public override List<string> DataFields
        {
            get
            {
                return new List<string>()
                {
                    "PersonID",  //--so it can be used as a default parameters in reports etc.
                    "Firstname",
                    "Lastname"
                };
            }
        }

        public override MethodConfiguration MainItemMethod
        {
            get
            {
                // The method is named by a string, so renaming GetLoggedInPerson is not caught by
                // the compiler.
                return MethodConfiguration.MethodInvoke(typeof(Person.App), "GetLoggedInPerson");
            }
        }

        public override string TopTemplate
        {
            get
            {
                return "";
            }
        }

        public override string SecureWithApplicationRole
        {
            get
            {
                return "ADVISOR";
            }
        }

        /// <summary>
        /// Returns null, so the ADVISOR application role above is the only role this class sets.
        /// </summary>
        public override string MustHaveRole
        {
            get
            {
                return null;
            }
        }
    }
}
