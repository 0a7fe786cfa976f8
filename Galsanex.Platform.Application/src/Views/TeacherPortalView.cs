/*
 * Defines the teacher portal. It loads the logged-in person, binds that person's ID and names, and
 * offers a fixed set of tabs that open course, directory, employee and calendar views, each with
 * its own command string. The view is secured with the TEACHER application role and has no further
 * required role. A static announcement block is rendered above the tabs.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The bound data comes from whoever is currently logged in, so it differs from one request to
    /// the next.
    /// </summary>
    [DoNotCacheView]
    public class TeacherPortalView : PortalViewBase
    {
        /// <summary>
        /// Filled from the object that MainItemMethod returns; these three properties are the ones
        /// listed by name in DataFields.
        /// </summary>
        [DataField] public Guid PersonID { get; set; }
        [DataField] public string Firstname { get; set; }
        [DataField] public string Lastname { get; set; }
        /// <summary>
        /// The getter always returns the fixed teacher intro code, while the setter only forwards a
        /// value to the base class.
        /// </summary>
        public override string IntroSnippetCode { get => "portal.teacher.intro"; set => base.IntroSnippetCode = value; }

        public override bool ForceLaunchTarget => true;
        /// <summary>
        /// A new list is built on each read. Each PortalItem pairs a fixed Guid identifier, a tab
        /// label, the view type to open and the command that view runs. The two course tabs share
        /// one view type and differ only by command, and so do the three SchoolDirectoryView tabs.
        /// </summary>
        public override List<PortalItem> TopTabs
        {
            get
            {
                var ret = new List<PortalItem>
                {
                    new PortalItem(new Guid("CF8D94FF-EC48-4800-9EAB-31E946E0D715"), "Current Courses", typeof(CourseJoinTeacherView.NiceView),
                        "TEACHERTODAY"),
                    new PortalItem(new Guid("D166D91B-2501-492A-8090-7785C0285D60"), "Past Courses", typeof(CourseJoinTeacherView.NiceView),
                        "TEACHERPAST")
                };

                // Tabs appear in the order they are added: first the two course tabs, then these
                // directory, employee and calendar tabs. The optional last string has the same
                // dotted form as the intro snippet code.
                ret.Add(new PortalItem(new Guid("62AFF6CE-7DCD-4D64-9E1C-625C90F31855"), "School Directory", typeof(SchoolDirectoryView),
                    "MAIN", "portal.studentdirectory"));
                ret.Add(new PortalItem(new Guid("4DBF6454-7FCD-49B4-A1A2-DF6EA087A356"), "Student List", typeof(SchoolDirectoryView), "TeacherList",
                    "portal.studentlist"));
                ret.Add(new PortalItem(new Guid("D8F666CE-09BE-402D-BF01-192C298EC969"), "Student List By Parent Program", typeof(SchoolDirectoryView), "ByParentProgramList",
					"portal.studentlistbyparentprogram"));
                ret.Add(new PortalItem(new Guid("9433B7FF-D5D4-463E-9887-91405CAB7F57"), "Directory (Other)", typeof(EmployeeView.NiceView),
                    "FORPORTAL"));
				ret.Add(new PortalItem(new Guid("7BC7DEF1-EA8D-4C43-94B6-B61517E3F388"), "Resource Calendar", typeof(ResourceCalendar), "POPULATE"));

				return ret;
            }
        }

        /// <summary>
        /// Each name here must match a property marked DataField above, or that value will not be
        /// bound.
        /// </summary>
        public override List<string> DataFields => new List<string> {"PersonID", "Firstname", "Lastname"};

        public override MethodConfiguration MainItemMethod
        {
            get
            {
                // The main record is the logged-in person, found by naming the method on
                // Person.App; that person's PersonID, Firstname and Lastname fill the data fields.
                return MethodConfiguration.MethodInvoke(typeof(Person.App), "GetLoggedInPerson");
            }
        }

        /// <summary>
        /// Static markup with no data-field placeholders. The pulse-1 class animates a shadow that
        /// grows from 0 to 25px and fades out, repeating every 5 seconds around the linked image.
        /// </summary>
        public override string TopTemplate => @"
<style>
    @keyframes shadow-pulse {
        0% {
            box-shadow: 0 0 0 0px rgba(0, 0, 0, 0.2);
        }

        100% {
            box-shadow: 0 0 0 25px rgba(0, 0, 0, 0);
        }
    }

    .pulse-1 {
        margin: 10px;
        width: 225px;
        border: 0px;
        animation: shadow-pulse 5s infinite;
    }
</style>

<div style='align: center; padding: 0 12px;'>
    <div class='tw-special-announcement-container well alert alert-danger' style='background-color: #fff !important; margin: 0 auto; color: #0027a5 !important; float: left; width: 100%'>
        &nbsp;
        <div style='width: 100%; color: black; font-size: 12px;'>
            <h4 style='color: #ff6600;'><span class='icon-bullhorn btn-pink btn btn-xs no-hover'></span>&nbsp;FREE Online Teaching Tools for Schools!</h4>
            <a href='https://go.example/zoom4teachers' target='_webinar'>
                <img src='https://go.example/webinarimg' align='left' class='pulse-1'></a>
            <p>
                Most (if not all) schools will be closed for the foreseable future but that doesn&#39;t mean that your students can&#39;t still attend &quot;classes.&quot;
            </p>
            <p>
                Teachers can do <a href='https://go.example/zoom4teachers' target='_webinar' style='color: #ff6600;'>FREE Online webinars</a> using the popular tool Zoom.
            </p>
            <p>
                With the uncertainties of COVID-19, our customers have expressed concerns regarding how they will keep teaching while schools are closing down. Zoom, an extremely popular video conferencing tool JalmeVo uses, is offering K-12 schools their video conferencing tool for free right now! This is an extremely great offer that will be a huge benefit if your school needs to close for a period of time. You can use the below links to access their K-12 School Verification Form and we have also included a few helpful Youtube videos on how to use the product.            
            <p>
                <strong><a href='https://go.example/zoom4teachers' target='_webinar' style='color: #ff6600;'>Learn More</a> how your school can use Zoom for free!</strong> (also: <a href='https://go.example/zoomonlinelesson' target='_youtube'>How to use Zoom for Online Lessons</a> &amp; <a href='https://go.example/zoomcourses' target='_youtube'>Courses</a>)</p>
        </div>
        <hr style='clear: both' />
    </div>
</div><br />";

        /// <summary>
        /// Ties this portal to the TEACHER application role; the null MustHaveRole sets no second
        /// role requirement.
        /// </summary>
        public override string SecureWithApplicationRole => "TEACHER";
        
        public override string MustHaveRole => null;
        
    }
}
