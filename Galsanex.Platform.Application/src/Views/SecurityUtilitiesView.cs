/*
 * Defines a security-utilities screen with one state, guarded by edit permission on User. The
 * state returns its parameters unchanged, and its form shows only a fixed message, with the
 * current user name as its data field.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class SecurityUtilitiesView : ViewConfiguration
    {
        /// <summary>
        /// Always reports the current user's name. The empty setter discards any value bound back
        /// from the form.
        /// </summary>
        [DataField]
        public string UserName
        {
            get { return PermissionHelper.CurrentUserName; }
            set { }
        }

        public StateConfiguration SecurityGeneralUtilities
        {
            get
            {
                var result = new StateConfiguration();

                result.Command = "SECURITYGENERALUTILITIES";
                result.LayoutCommand = "SECURITYGENERALUTILITIESFORM";
                result.SecureWith = new ViewSecurity(typeof(User), "EDIT");
                result.Label = LabelConfiguration.TextOnly("General Person Utilities");

                // Hands the incoming parameters straight back as the state's data.
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return p;
                });

                return result;
            }
        }

        public LayoutConfiguration SecurityGeneralUtilitiesForm
        {
            get
            {
                var result = new FormConfiguration();

                result.LayoutCommand = "SECURITYGENERALUTILITIESFORM";
                result.Label = LabelConfiguration.TextOnly("Security Utilities");

                result.DataFields = new System.Collections.Generic.List<string>
                {
                    "UserName"
                };

                result.CssClass = "dashboard-container clearfix";
                // The layout holds a single full-width horizontal container with one fixed text
                // item and no input fields.
                result.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new System.Collections.Generic.List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("There are no longer any security utils.")
                    })
                };

                return result;
            }
        }
    }
}
