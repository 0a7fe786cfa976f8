/*
 * Renders a script that sends the logged-in user either to the JWT handling page or back to the
 * portal. The choice depends on whether an "external_service" entry exists in that user's context
 * cache. Main's method produces the Script value, and the MainForm layout emits it unencoded
 * through its {{Script}} template field.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.MagicHour;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
	public class JWTLoginView : ViewConfiguration
	{		
		[DataField, DoNotEncode]
        public string Script { get; set; }

        public StateConfiguration Main
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "Main";

                result.LayoutCommand = "MainForm";

                result.Method = MethodConfiguration.LambdaMethod(p => 
                {
                    string redirUrl = "";
                    var user = User.App.GetLoggedIn();
                    // When no user is logged in, the method returns a validation result collection
                    // with the message under an empty key instead of a Script value.
                    if (user == null)
                    {
                        var res = ValidationResultCollection.Success;
                        res.AddResult("", "No User logged in");
                        return res;
                    }

                    // Only presence matters: any non-null cached value, whatever its content,
                    // selects do_jwt.aspx.
                    var value = ContextCacheHelper.Get(user.UserID, "external_service");

                    if (value != null)
                    {
                        redirUrl = "do_jwt.aspx";
                    }
                    else
                    {
                        // The fallback target is the portal with src=noextsrv in its query string.
                        redirUrl = "/portal/?src=noextsrv";
                    }

                    // Both possible targets are fixed strings written directly into the script.
                    var val = string.Format("<script>window.location='{0}';</script>", redirUrl);

                    return new { Script = val };
                });

                return result;
            }
        }
        
        public LayoutConfiguration MainForm
        {
			get
			{
				var layout = new FormConfiguration();
				layout.LayoutCommand = "MainForm";
				layout.DataFields = new List<string>() { "Script"};

				layout.Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("{{Script}}") };

				return layout;
			}
		}
	}
}
