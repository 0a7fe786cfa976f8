/*
 * Reads the request body as a list of AccountingItem.ApiResult values and works out the caller's
 * address. That address is the first entry of the X-Forwarded-For header when the header is
 * present, and REMOTE_ADDR otherwise.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Api
{
    public class MapAccountingItems : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string body;
            var inputStream = context.Request.InputStream;
            using (var inputStreamReader = new System.IO.StreamReader(inputStream))
            {
                body = inputStreamReader.ReadToEnd();
            }
            var parameters = JsonConvert.DeserializeObject<List<AccountingItem.ApiResult>>(body);

            var sourceIpAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (!String.IsNullOrEmpty(sourceIpAddress))
            {
                // For a header of 'a, b' the first entry 'a' is kept and the rest are dropped.
                string[] addresses = sourceIpAddress.Split(',');
                if (addresses.Length != 0)
                {
                    sourceIpAddress = addresses[0];
                }
            }
            else
                sourceIpAddress = context.Request.ServerVariables["REMOTE_ADDR"];
        }

        public bool IsReusable { get { return false; } }
    }
}
