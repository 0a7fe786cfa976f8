using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.Linq;
using System.Transactions;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Renders only a script that sends the browser to the learning platform's OAuth login.
    /// </summary>
    class CanvasLoginRedirect
        : ViewConfiguration
    {
        #region properties

        /// <summary>
        /// Not encoded, so the script tag runs instead of showing as text.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Script { get; set; }

     
        #endregion



        #region states



        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    // Checkpoint: Views must have (at a minimum) a Main state and layout in order to be valid.

                    Command = "Main",
                    LayoutCommand = "MainForm",

                    // Checkpoint: When using an anonymouse type and a data provider method invoke type, you can create a method that directly returns
                    // anything, in this case just communicating the values.  If there are no data fields, in fact, the list CAN be empty!  The point is, the method
                    // itself has to have a type param and the Collection parameter has to be a list that can be used just like with methods that are in the records.
                    // Beside, as a data fields, the method can return anything. 

                    Method = MethodConfiguration.LambdaMethod((p) =>
                        {
                            var endpoint = "https://localhost:44376/oauth_complete.aspx";
                            var host = "canvas.school.example";
                            var path = "/login/oauth2/auth";
                            var key = "YOUR_CANVAS_CLIENT_ID";
                            var url = string.Format("https://{3}{2}?client_id={0}&response_type=code&redirect_uri={1}", key, endpoint, path, host);

                            var redirectScript = string.Format("<script>window.location='{0}';</script>", url); 
                            return new { Script = redirectScript };
                        })
                };
            }
        }

        /// <summary>
        /// The LayoutCommand must match the Main state's "MainForm".
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MainForm",

                    DataFields = new List<string>()
                    {
                        "Script",
                    },

                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("{{Script}}")
                    }
                };
            }
        }


        #endregion


      

    }
}
