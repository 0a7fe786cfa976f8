/*
 * Creates a captcha and writes its token and image data into the response as a JSON object with
 * Success set to true; when Create returns null, nothing is written.
 */
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Handlers
{
	public class CaptchaRequestConfiguration
	{
		public void WriteResultToResponse(HttpContext context)
		{
			ValidateParameter.EnsureObjectIsNotNull<ActionRequestConfiguration>(context, "context", "WriteResultToResponse", true);

			var captcha = Captcha.Create();

			if (captcha == null)
				return;

			context.Response.Write(string.Format(
				@"{{ ""Success"": true, ""Token"": ""{0}"", ""ImageData"": ""{1}"" }}",
				captcha.Token, captcha.ImageData));
		}
	}
}
