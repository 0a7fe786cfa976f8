using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views {
    public class FormsPortalView : PortalViewBase {

        [DataField]
        public String PersonTitle { get; set; }

        [DataField]
        public Guid PersonID { get; set; }

        /// <summary>
        /// Always null, so this page gets no intro snippet. A value set is passed to the base but
        /// not read back.
        /// </summary>
        public override string IntroSnippetCode {
            get {
                return null;
            }
            set {
                base.IntroSnippetCode = value;
            }
        }

        public override bool ForceLaunchTarget {
            get {
                return true;
            }
        }

        public override List<PortalItem> TopTabs {
            get {

                // Tabs appear in the order they are added. The Invoices tab uses the same view and
                // mode as the financial portal, under its own Guid.
                var tabs = new List<PortalItem>();
                // Outstanding forms use the FORGUARDIAN mode. Information requests use
                // FORLOGGEDIN.
                tabs.Add(new PortalItem(new Guid("268E09D8-CA52-4045-ABEB-64602A99C44C"), "Outstanding Forms", typeof(MultiPartFormInstanceView.NiceView), "FORGUARDIAN"));
                tabs.Add(new PortalItem(new Guid("1893E02E-2600-4E82-B770-AAA2A3141152"), "Requests for Information", typeof(MultiPartFormRequestView.NiceView), "FORLOGGEDIN"));
                tabs.Add(new PortalItem(new Guid("3529FB13-357E-493B-A612-28BB1E31700B"), "Invoices", typeof(InvoiceView), "PortalGrid"));

                return tabs; 
            }
        }

        /// <summary>
        /// Which data fields should be present in the return value of "MainItemMethod"?  (Optional)
        /// If this returns null, then we assume any field is ok.
        /// </summary>
        public override List<string> DataFields {
            get {
                return new List<string>()
                {
                    "PersonID", "DonorProfileTitles"
                };
            }
        }

        /// <summary>
        /// A method or lambda that returns a ParameterDictionary.  This will be used if we are rendering
        /// this view in the context of a MethodTemplateView, to deliver the views main item.  It can be 
        /// either a method (containing arguments and the full name of the class and method), or a direct
        /// lambda function which must return a ParameterDictionary.
        /// </summary>
        public override MethodConfiguration MainItemMethod {
            get {

                // The lambda ignores p and returns null, so no main item is delivered. The page
                // content comes from the tabs and TopTemplate.
                return MethodConfiguration.LambdaMethod(p => {
                    return null;
                });
            }
        }


        /// <summary>
        /// Top Template (for single person portal view)
        /// </summary>
        public override string TopTemplate {
            get {
                // A fixed heading, the same for every person.
                return "<p>Multipart Forms</p>";
            }
        }


        /// <summary>
        /// Which subscription role is required to access this view?  (must have one)
        /// </summary>
        public override string MustHaveRole {
            get {
                return null;
            }
        }


        /// <summary>
        /// Which application role is required to access this view?
        /// </summary>
        public override string SecureWithApplicationRole {
            get {
                return null;
            }
        }
    }
}
