/*
 * Returns accounting classes for an integration sync as a JSON list. The body is deserialized into
 * Parameters, copied through the copy constructor and validated against the context. A true Help
 * flag returns help text. Otherwise AccountingClass.App.SearchApi runs with the modifier, the
 * integration code and the two sync flags, and only the PagedData part of its paged result is
 * sent.
 */
using System;
using JalmeVo.Integrations;
using Galsanex.Common.Lib.Validation;
using System.Web;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class GetAccountingClasses : System.Web.IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            HttpResponse response = context.Response;
            response.ContentType = "application/json";

            // get the paramters from the body of the post
            Parameters params1 = null;
            try
            {
                System.IO.StreamReader s = new System.IO.StreamReader(context.Request.InputStream);
                string json = s.ReadToEnd();
                params1 = new Parameters(Newtonsoft.Json.JsonConvert.DeserializeObject<Parameters>(json, new Newtonsoft.Json.JsonSerializerSettings() { MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore }));

                // When Validate returns false the handler stops here and writes nothing more
                // itself.
                if (!params1.Validate(context))
                    return;

            }
            catch (Exception)
            {

                throw;
            }

            // check the paramters
            if (params1.Help == true)
            {
                ApiHelper.SendResults(response, params1.HelpText());
                return;
            }
            else
            {
                // call the search method
                Galsanex.Common.Lib.PagedResult<AccountingClass.ApiResult> result = Galsanex.Platform.Application.AccountingClass.App.SearchApi(params1.Modifier, params1.IntegrationCode, params1.IncludeSynched, params1.ShowOnlyChanged);

                // The sync tool reads a list, as every other /api search sends; PagedResult itself goes
                // out as an object (TotalRecords, PagedData) for the admin grids.
                ApiHelper.SendResults(response, result.PagedData);
                return;

            }

        }

        /// <summary>
        /// ASP.NET is told not to reuse this instance, so each request gets a new one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds accounting-class fields to the shared lookup parameters from ApiGetParameters, and
        /// the copy constructor hands its source to the base.
        /// </summary>
        public class Parameters : ApiGetParameters<AccountingClass>
        {
            public Parameters() { }
            public Parameters(Parameters obj) : base(obj){ }


            /// <summary>
            /// AccountingClassID reads and writes the base field _ObjectID, so it is another route
            /// to the same stored id; if a body sets both routes, the one Json.NET assigns last
            /// wins.
            /// </summary>
            [ApiHelpText(HelpText = "Alternative to ObjectID if you aren't feeling too generic")]
            public Guid? AccountingClassID
            {
                get
                {
                    return this._ObjectID;
                }
                set
                {
                    this._ObjectID = value;
                }

            }
            [ApiHelpText(HelpText = "Accounting Class Title")]
            public string Title { get; set; }

            [ApiHelpText(HelpText = "Accounting Class Description")]
            public string Description { get; set; }

            [ApiHelpText(HelpText = "Accounting Clas Active?")]
            public bool? Active { get; set; }



        }



    }
}
