/*
 * Builds an admin screen with one form whose three buttons run reconciliation methods on two
 * conversion types. The Main state pairs the "MAIN" command with the "MAINFORM" layout and
 * supplies the single data row that fills the form's Username field. Each action names its target
 * by a type and a method-name string. MainForm refers to the actions and to Close by the exact
 * names of their properties on this class, so renaming a property means updating those strings
 * too.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using HorizontalFields = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;

namespace Galsanex.Platform.Application.Views
{
    public class LeadConversionView : ViewConfiguration
    {

        /// <summary>
        /// Listed in MainForm.DataFields; its value comes from the row that Main's method returns.
        /// </summary>
        [DataField]
        public string Username { get; set; }

        public StateConfiguration Main
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "MAIN";
                // Must equal MainForm's LayoutCommand, which is how this state finds its layout.
                config.LayoutCommand = "MAINFORM";

                // The lambda ignores p and returns a one-element list whose anonymous object has a
                // Username property matching the Username data field.
                config.Method = MethodConfiguration.LambdaMethod(
                    p => new List<object>() {new {Username = PermissionHelper.CurrentUserName}});


                return config;
            }
        }

        public ActionConfiguration ReconcileSuperTerms
        {
            get
            {
                ActionConfiguration config = new ActionConfiguration();
                config.Command = "RECONCILESUPERTERMS";
                config.Label =
                    LabelConfiguration.Html(
                        "RECONCILE Academic Year FOR INQUIRIES");
                // Only the method name is given as a string, so renaming
                // ReconcileInquirySuperTerms on Inquiry2LeadConversion is not caught at compile
                // time.
                config.Method = MethodConfiguration.MethodInvoke(
                    typeof (Inquiry2LeadConversion),
                    "ReconcileInquirySuperTerms");
                return config;
            }
        }


        public ActionConfiguration ReconcileEnrollmentConfigs
        {
            get
            {
                ActionConfiguration config = new ActionConfiguration();
                config.Command = "RECONCILEENROLLMENTCONFIGS";
                config.Label =
                    LabelConfiguration.Html(
                        "RECONCILE ENROLLMENT CONFIGS");
                // This is the only action of the three that targets Workflow2LeadConversion.
                config.Method = MethodConfiguration.MethodInvoke(
                    typeof (Workflow2LeadConversion),
                    "ReconcileEnrollmentConfigs");
                return config;
            }
        }

        public ActionConfiguration ReconcileLeads
        {
            get
            {
                ActionConfiguration config = new ActionConfiguration();
                config.Command = "RECONCILELEADS";
                config.Label =
                    LabelConfiguration.Html(
                        "RECONCILE LEADS");
                // Same type as ReconcileSuperTerms, but it calls the method named "Reconcile".
                config.Method = MethodConfiguration.MethodInvoke(
                    typeof (Inquiry2LeadConversion),
                    "Reconcile");
                return config;
            }
        }
        #region CloseDialog

        public ActionConfiguration Close
        {
            // The action is reached from MainForm's toolbar by its property name "Close".
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }
        #endregion

        #region Layout

        public LayoutConfiguration MainForm
        {
            get
            {
                FormConfiguration config = new FormConfiguration();
                config.LayoutCommand = "MAINFORM";
                config.Label =
                    LabelConfiguration.TextOnly("Converting Inquiries into Leads");

                // "Username" must match the Username property's name.
                config.DataFields = new List<string>() {"Username"};
                config.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Close")
                };

                // Each button sits in its own Horizontal row, so the three stack in the listed
                // order; each string must match an action property above.
                config.Items = new List<LayoutFieldConfiguration>()
                {
                    new Horizontal(new HorizontalFields()
                    {
                        FieldConfiguration.Button("ReconcileSuperTerms")
                    }),

                    new Horizontal(new HorizontalFields()
                    {
                        FieldConfiguration.Button("ReconcileEnrollmentConfigs")
                    }),

                    new Horizontal(new HorizontalFields()
                    {
                        FieldConfiguration.Button("ReconcileLeads")
                    })

                };



                return config;
            }
        }


        #endregion

    }
}
