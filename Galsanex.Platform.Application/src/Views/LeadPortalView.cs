using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views {
    /// <summary>
    /// Admissions portal for the logged-in prospect. It is not cached, because the main item is the
    /// logged-in person.
    /// </summary>
    [DoNotCacheView]
    public class LeadPortalView : PortalViewBase {

        [DataField]
        public Guid PersonID { get; set; }

        [DataField]
        public String Firstname { get; set; }
        [DataField]
        public String Lastname { get; set; }



        public override string IntroSnippetCode {
            get { return "portal.lead.intro"; }
            set {
                base.IntroSnippetCode = value;
            }
        }
        public override bool ForceLaunchTarget {
            get {
                return true;
            }
        }



        /*
         * Top Tabs
         */
        public override List<PortalItem> TopTabs
        {
            get
            {
                // List order is tab order. The first two tabs share LeadView.NiceView and differ
                // only by mode. FORLOGGEDINUNIFIED and FORLOGGEDIN must match modes that view
                // knows.
                return new List<PortalItem>() {new PortalItem(new Guid("D88758E8-F3B9-4010-ABEA-FAA9362B889D"), "My Admissions", typeof(LeadView.NiceView), "FORLOGGEDINUNIFIED"), 
                    new PortalItem(new Guid("5D38828A-C1E3-4F1B-B671-94860BD169C3"), "My Inquiries & Applications", typeof(LeadView.NiceView), "FORLOGGEDIN"),
                    new PortalItem(new Guid("90983426-3F78-4238-A913-1E34A43E260A"), "My Contracts", typeof(LeadContractView), "FORLOGGEDIN"),
                    
                };
            }
        }


        /// <summary>
        /// Which data fields should be present in the return value of "MainItemMethod"?  (Optional)
        /// If this returns null, then we assume any field is ok.
        /// </summary>
        public override List<string> DataFields
        {
            get
            {
                // These names match the DataField properties above.
                return new List<string>() {
                    "PersonID", "Firstname", "Lastname"    
                };
            }
        }


        /// <summary>
        /// A method or lambda that returns a ParameterDictionary.  This will be used if we are rendering
        /// this view in the context of a MethodTemplateView, to deliver the views main item.  It can be 
        /// either a method (containing arguments and the full name of the class and method), or a direct
        /// lambda function which must return a ParameterDictionary.
        /// </summary>
        public override MethodConfiguration MainItemMethod
        {
            get
            {
                // The method is named by a string. Renaming GetLoggedInPerson on Person.App still
                // compiles, but this lookup then fails at run time.
                return MethodConfiguration.MethodInvoke(typeof(Person.App), "GetLoggedInPerson");
            }
        }



        /// <summary>
        /// Top Template (for single person portal view)
        /// </summary>
        public override string TopTemplate {
            get {
                // Null here, while FinancialPortalView returns an empty string. Keep that in mind
                // before treating the two the same.
                return null;
            }
        }
        
        
        /// <summary>
        /// Which application role is required to access this view?
        /// </summary>
        public override string SecureWithApplicationRole
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Which subscription role is required to access this view?  (must have one)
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
