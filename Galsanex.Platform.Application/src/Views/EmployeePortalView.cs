/*
 * Describes the portal page for the EMPLOYEE application role, with the logged-in person as the
 * main item and a heading built from PersonTitle. Besides the directory-style tabs, it has a
 * General Info tab that targets this same class with command INFO. The Info state answers that
 * command by loading the portal.employee.generalinfo snippet. Its layout command INFOFORM selects
 * the InfoForm layout, which prints the snippet's HTML through a template field. The tab, the
 * state and the layout are linked only by matching strings, so they must change together.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public class EmployeePortalView : PortalViewBase
    {
        [DataField]
        public Guid PersonID { get; set; }

        [DataField]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Holds the snippet HTML produced by the Info state and printed by InfoForm. It is marked
        /// [DoNotEncode].
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string GeneralInfo { get; set; }


        /// <summary>
        /// The getter ignores anything the setter has passed to the base property.
        /// </summary>
        public override string IntroSnippetCode
        {
            get
            {
                return "portal.employee.intro";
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

        public override List<PortalItem> TopTabs
        {
            get
            {
                var l = new List<PortalItem>();


                l.Add(new PortalItem(new Guid("842596D0-FFD3-427D-A3C2-98435F815238"), "Documents", typeof(DocumentView.NiceView), "FOREMPLOYEES"));
                l.Add(new PortalItem(new Guid("2A2758F9-EA17-45F4-BB5A-811E8F2B7259"), "School Directory", typeof(SchoolDirectoryView), "MAIN", "portal.studentdirectory"));
                l.Add(new PortalItem(new Guid("269061B4-B239-4379-975F-9A31AE574BCC"), "Student List", typeof(SchoolDirectoryView), "LIST", "portal.studentlist"));
                l.Add(new PortalItem(new Guid("32D91663-C0A4-4081-A162-0DB0C624B726"), "Student List By Parent Program", typeof(SchoolDirectoryView), "ByParentProgramList", "portal.studentlistbyparentprogram"));
                l.Add(new PortalItem(new Guid("C7F837CD-94AD-487F-97D3-7F28CE6CCFE5"), "Directory (Other)", typeof(EmployeeView.NiceView), "FORPORTAL"));
                // The INFO command must match Info.Command. The snippet code matches the one Info
                // loads.
                l.Add(new PortalItem(new Guid("597825D1-8613-42C6-8ED0-AF3A019985DD"), "General Info", typeof(EmployeePortalView), "INFO", "portal.employee.generalinfo"));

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
                    "PersonTitle" 
                };
            }
        }

        public override MethodConfiguration MainItemMethod
        {
            get
            {
                // The lambda ignores its parameter dictionary and returns the logged-in person as
                // it is.
                return MethodConfiguration.LambdaMethod((p) =>
                {
                    var person = Person.App.GetLoggedInPerson();

                    return person;
                });
            }
        }

        public override string TopTemplate
        {
            get
            {
                // {{PersonTitle}} is filled from the PersonTitle data field, which is why that
                // name appears in DataFields.
                return "<h2>{{PersonTitle}}</h2>";
            }
        }

        public override string SecureWithApplicationRole
        {
            get
            {
                return "EMPLOYEE";
            }
        }

        public override string MustHaveRole
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The state that the General Info tab opens through the shared INFO command.
        /// </summary>
        public StateConfiguration Info
        {
            get
            {
                var s = new StateConfiguration();
                s.Command = "INFO";
                s.LayoutCommand = "INFOFORM";
                // Returns a one-element list. When Snippet.App.Get returns null, GeneralInfo
                // becomes an empty string, so the template prints nothing instead of reading Html
                // from null.
                s.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    var snip = Snippet.App.Get("portal.employee.generalinfo");

                    return new List<object>
                        {
                            new { GeneralInfo = snip == null ? "" : snip.Html } 
                            
                        };
                });

                return s;
            }
        }


        public LayoutConfiguration InfoForm
        {
            get
            {
                var layout = new FormConfiguration();
                // Must equal the LayoutCommand set in Info, so that this form renders the INFO
                // state.
                layout.LayoutCommand = "INFOFORM";
               
                // The form declares GeneralInfo itself. The view's DataFields list does not
                // include it.
                layout.DataFields = new List<string>
                    {
                        "GeneralInfo"
                    };

                layout.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("{{GeneralInfo}}")
                };

                return layout;
            }
        }
    }
}
