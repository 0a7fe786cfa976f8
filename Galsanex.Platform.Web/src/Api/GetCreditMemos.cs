/*
 * Returns credit memos for an integration sync as a JSON list. The body is deserialized into
 * Parameters, copied and validated, and a true Help flag returns help text. Otherwise StartDate
 * and EndDate, when given, must parse as dates. Any parse failures are sent back as a JSON array
 * of messages instead of results. The search itself goes through Invoice.App.SearchApi, so credit
 * memos come back in the invoice result type.
 */
using System;
using System.Collections.Generic;
using JalmeVo.Integrations;
using Galsanex.Common.Lib.Validation;
using System.Web;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class GetCreditMemos : System.Web.IHttpHandler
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
                // The deserialized object is copied into a fresh Parameters and then validated; a
                // false result ends the request with nothing further written here.
                params1 = new Parameters(Newtonsoft.Json.JsonConvert.DeserializeObject<Parameters>(json, new Newtonsoft.Json.JsonSerializerSettings() { MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore }));

                if (!params1.Validate(context))
                {
                    return;
                }
            }
            catch (Exception)
            {

                throw;
            }

            // check the paramters
            if (params1.Help.GetValueOrDefault())
            {
                ApiHelper.SendResults(response, params1.HelpText());
                return;
            }
            else
            {
                #region Validate StartDate and EndDate
                // Both dates are optional, and a null or empty string skips its check. Each bad
                // value adds one message, so both can be reported in the same reply.
                List<string> errors = new List<string>();

                if(!String.IsNullOrEmpty(params1.StartDate))
                {
                    DateTime result;
                    // make sure the date format is valid.
                    if(!DateTime.TryParse(params1.StartDate, out result))
                    {
                        // DateTime.TryParse follows the server's culture, so it accepts more than
                        // the YYYY-MM-DD format the message names; a value such as "abc" fails and
                        // adds this entry.
                        errors.Add("StartDate '" + params1.StartDate + "' is invalid, please provide a date in the format YYYY-MM-DD.");
                    }

                }

                if (!String.IsNullOrEmpty(params1.EndDate))
                {
                    DateTime result;
                    // make sure the date format is valid.
                    if (!DateTime.TryParse(params1.EndDate, out result))
                    {
                        errors.Add("EndDate '" + params1.EndDate + "' is invalid, please provide a date in the format YYYY-MM-DD.");
                    }

                }

                // errors is never null here, so the count alone decides. With any message present,
                // the JSON array of messages replaces the search results.
                if(errors != null && errors.Count > 0)
                {
                    ApiHelper.SendResults(response, errors);
                    return;
                }

                #endregion


                // call the search method
                List<Invoice.ApiResult> results = Galsanex.Platform.Application.Invoice.App.SearchApi(params1.Modifier, params1.IntegrationCode, params1.IncludeSynched, params1.ShowOnlyChanged, false, true, params1.StartDate, params1.EndDate, params1.InvoiceTypeCode, params1.OnlyMisc, params1.IncludePaymentStatusInformation);

                // The dates reach SearchApi as the original strings, not as the values parsed
                // above, and the results are written as a JSON list.
                ApiHelper.SendResults(response, results);
                return;

            }

        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds credit-memo filters on top of ApiGetParameters. InvoiceID reads and writes the base
        /// field _ObjectID, so it is another route to the same stored id.
        /// </summary>
        public class Parameters : ApiGetParameters<Invoice>
        {
            public Parameters() { }
            public Parameters(Parameters obj) : base(obj) { }

            [ApiHelpText(HelpText = "Alternative to Generic ObjectID")]
            public Guid? InvoiceID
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
            [ApiHelpText(HelpText = "When specified, only credit memos whose due date is at or after this date will be returned")]
            public string StartDate { get; set; }

            [ApiHelpText(HelpText = "When specified, only credit memos whose due date is at or before this date will be returned")]
            public string EndDate { get; set; }

            [ApiHelpText(HelpText="Valid Values: 'Client', 'JalmeVo', 'Client Unknown', 'Client All', 'All'", PickListType = typeof(InvoiceTypeCodePickList))]
            public string InvoiceTypeCode { get; set; }

            /// <summary>
            /// OnlyMisc is three-way, as its help text spells out: true, false or null, and null is
            /// also what an absent member leaves.
            /// </summary>
            [ApiHelpText(HelpText="True: Only show 'MISC' invoices, aka invoices assigned to the UKNONWN FamilyID. False: Do not Show 'MISC' family invoices. Null: Show all Credit Memos. NOTE: If a transaction reconcile has not been run on an unknown transaction ID it will not have an credit memo to be returned from this endpoint.")]
            public bool? OnlyMisc { get; set; }

            /// <summary>
            /// This property is non-nullable, so a body that omits it deserializes as false.
            /// </summary>
            [ApiHelpText(HelpText="True: Includes things like Balance, Total Paid, Amount Remiaining. False: Does not include these values for a performance increase.")]
            public bool IncludePaymentStatusInformation { get; set; }


        }



    }
}
