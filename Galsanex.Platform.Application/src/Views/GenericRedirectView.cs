/*
 * Builds a view whose Main state looks up the logged-in user's cached redirect target and renders
 * it as an inline script that sets window.location. Main's LayoutCommand "MainForm" ties it to the
 * MainForm layout, whose template field outputs the Script value that the state's method returns.
 * Script is marked DoNotEncode so the script tag reaches the page as markup.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
	public class GenericRedirectView : ViewConfiguration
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
                    var user = User.App.GetLoggedIn();
                    if (user != null)
                    {
                        // Convert.ToString turns a missing cache entry into an empty string, which
                        // gives a script with an empty target.
                        var redirURL = Convert.ToString(ContextCacheHelper.Get(user.UserID, "RedirectUrl"));

                        Uri absolute;
                        // An absolute URL whose scheme is neither http nor https, such as
                        // javascript:, is blanked. Relative or unparsable strings fail TryCreate
                        // and pass through unchanged.
                        if (Uri.TryCreate(redirURL, UriKind.Absolute, out absolute)
                            && absolute.Scheme != Uri.UriSchemeHttp
                            && absolute.Scheme != Uri.UriSchemeHttps)
                        {
                            redirURL = "";
                        }

                        // JavaScriptStringEncode escapes quotes and backslashes in the URL before
                        // it is placed inside the single-quoted literal.
                        var val = string.Format("<script>window.location='{0}';</script>", HttpUtility.JavaScriptStringEncode(redirURL));

                        return new { Script = val };
                    }

                    // When no user is logged in, the same empty-target script is returned.
                    return new { Script = "<script>window.location='';</script>" };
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
