/*
 * Searches deposit batches and returns them as JSON. After the shared read, deserialize, copy and
 * Validate steps, a Help request gets help text. Otherwise the optional StartDate and EndDate
 * strings are checked, and any that fail to parse produce a list of messages that is sent in place
 * of results. Valid input goes to ExternalPaymentBatch.App.SearchApi, with the dates converted to
 * nullable DateTime and a fallback batch amount type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using static Galsanex.Platform.Application.ExternalPaymentBatch;

namespace Galsanex.Platform.Web.Api
{
    public class GetDeposits : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;

            response.ContentType = "application/json";

            Parameters parameters = null;

            try
            {
                string body;
                var inputStream = context.Request.InputStream;
                using (var inputStreamReader = new System.IO.StreamReader(inputStream))
                {
                    body = inputStreamReader.ReadToEnd();
                }
                parameters = new Parameters(JsonConvert.DeserializeObject<Parameters>(body, new JsonSerializerSettings
                {
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                }));

                if (!parameters.Validate(context)) return;
            }
            catch (Exception)
            {
                throw;
            }

            if (parameters.Help.GetValueOrDefault())
            {
                ApiHelper.SendResults(response, parameters.HelpText());
            }
            else
            {
                // Collects one message per bad date, so both can be reported in a single response.
                var errors = new List<string>();

                if (!string.IsNullOrEmpty(parameters.StartDate))
                {
                    DateTime test;
                    // TryParse uses the current culture and accepts any form it can read, so the
                    // YYYY-MM-DD wording in the message is guidance rather than the rule. A value
                    // of 'abc' fails and adds a message, while an empty or missing value is
                    // skipped entirely.
                    if (!DateTime.TryParse(parameters.StartDate, out test))
                    {
                        errors.Add("StartDate '" + parameters.StartDate + "' is invalid, please provide a date in the format YYYY-MM-DD.");
                    }
                }

                if (!string.IsNullOrEmpty(parameters.EndDate))
                {
                    DateTime test;
                    if (!DateTime.TryParse(parameters.EndDate, out test))
                    {
                        errors.Add("EndDate '" + parameters.EndDate + "' is invalid, please provide a date in the format YYYY-MM-DD.");
                    }
                }

                if (errors != null && errors.Count > 0)
                {
                    // The list of messages goes through the same SendResults call, in place of the
                    // search results.
                    ApiHelper.SendResults(response, errors);
                }
                else
                {
                    // App is ExternalPaymentBatch.App, reached through the using static import. An
                    // empty date becomes null, and a present date has already passed TryParse
                    // before ToDateTime converts it. An empty or null BatchAmountType, such as an
                    // explicit null in the body, falls back to 'Charges and Refunds', the same
                    // value the property starts with.
                    var results = App.SearchApi(
                        parameters.Modifier,
                        parameters.IntegrationCode,
                        parameters.IncludeSynched,
                        parameters.ShowOnlyChanged,
                        parameters.IsDepositIn,
                        parameters.IncludeMisc,
                        string.IsNullOrEmpty(parameters.StartDate) ? null : (DateTime?)parameters.StartDate.ToDateTime(),
                        string.IsNullOrEmpty(parameters.EndDate) ? null : (DateTime?)parameters.EndDate.ToDateTime(),
                        string.IsNullOrEmpty(parameters.BatchAmountType) ? "Charges and Refunds" : parameters.BatchAmountType
                    );
                    ApiHelper.SendResults(response, results);
                }
                
            }
        }

        public bool IsReusable { get { return false; } }

        public class Parameters : ApiGetParameters<ExternalPaymentBatch>
        {
            public Parameters(){}

            public Parameters(Parameters obj) : base(obj)
            {
            }

            #region Properties

            [ApiHelpText(HelpText = "Alternative to Generic ObjectID")]
            public Guid? ExternalPaymentBatchID { get { return _ObjectID; } set { _ObjectID = value; } }

            [ApiHelpText(HelpText = "True: Deposit In, False: Deposit Out, Null: All")]
            public bool? IsDepositIn { get; set; }

            [ApiHelpText(HelpText = "")]
            public bool? IncludeMisc { get; set; }

            [ApiHelpText(HelpText = "When specified, only payments whose date is at or after this date will be returned")]
            public string StartDate { get; set; }
            [ApiHelpText(HelpText = "When specified, only payments whose date is at or before this date will be returned")]
            public string EndDate { get; set; }

            /// <summary>
            /// Attaches ExternalPaymentBatchAmountTypePickList as this member's pick-list type. The
            /// initializer keeps the default when the body omits the member, because Json.NET only
            /// sets members that appear.
            /// </summary>
            [ApiHelpText(HelpText = "What type of batch would you like to see? Refund, Charge, None, Default: Charges and Refunds",PickListType = typeof(ExternalPaymentBatchAmountTypePickList))]
            public string BatchAmountType { get; set; } = "Charges and Refunds";
            #endregion
        }
    }
}
