/*
 * Renders a bare HTML page for a client-side view. It reads the view name, state, layout,
 * framework and parameters from the request, and may replace the parameters with data redeemed
 * from a ticket. It then picks one of two sets of stylesheet and script tags and puts that set in
 * the head. An empty div carries the view settings as attributes, and for any framework other than
 * ext a further set of scripts follows that div. Tickets issued by TicketRequestConfiguration
 * reach this handler through the ticket value.
 */
using System;
using System.Web;

namespace Galsanex.Common.Admin.Handlers
{
	public class GalsanexFrameworkPageHandler : IHttpHandler
	{
		/// <summary>
		/// Returning false makes ASP.NET create a new handler instance for each request instead of
		/// sharing one.
		/// </summary>
		public bool IsReusable
		{
			get
			{
				return false;
			}
		}

		public void ProcessRequest(HttpContext context)
		{
			if (context == null)
				return;

			// Each value placed in a double-quoted div attribute is attribute-encoded, so quotes
			// in the query cannot end the attribute early.
			var viewname = HttpUtility.HtmlAttributeEncode(context.Request["viewname"]);
			var state = HttpUtility.HtmlAttributeEncode(context.Request["state"]);
			var layout = context.Request["layout"];
			// Any framework value other than exactly "ext" selects the jQuery set; the comparison
			// is case-sensitive and also catches an empty string. Only a missing value defaults to
			// ext.
			var framework = context.Request["framework"] ?? "ext";
			// Without a parameters value, the div gets an empty JSON object, "{ }".
			var parameters = HttpUtility.HtmlAttributeEncode(context.Request["parameters"] ?? "{ }");

			var ticketData = context.Request["ticket"];

			// A ticket value replaces the parameters with the redeemed data, serialized to JSON
			// and HTML-encoded. If Redeem returns null, the request's own parameters stay. A value
			// that is not a GUID makes the Guid constructor throw a FormatException.
			if (!string.IsNullOrEmpty(ticketData)) {
				var data = Lib.Tickets.TicketOffice.Redeem(new Guid(ticketData));
				if(data != null)
					parameters = HttpUtility.HtmlEncode(Lib.Serialization.SimpleJSON.Serialize(data));
			}

			// Head content for the ext framework: Ext JS stylesheets and scripts, TinyMCE, jQuery
			// plug-ins and the framework script requested with framework=1.
			var extJsCode =
						@"<link href=""https://s3.amazonaws.com/galsanex/ext/3.3.1/css/ext/css/ext-all.css"" rel=""Stylesheet"" type=""text/css"" />" +
						@"<link href=""https://s3.amazonaws.com/galsanex/ext/3.3.1/css/extensible/css/extensible-all.css"" rel=""Stylesheet"" type=""text/css"" />" +
						@"<script id=""ExtJS-Base"" type=""text/javascript"" src=""https://s3.amazonaws.com/galsanex/ext/3.3.1/js/ext/ext-base-debug.min.js.gz""></script>" +
						@"<script id=""ExtJS-All"" type=""text/javascript"" src=""https://s3.amazonaws.com/galsanex/ext/3.3.1/js/ext/ext-all-debug.js.gz""></script>" +
						@"<script id=""Extensible-All"" type=""text/javascript"" src=""https://s3.amazonaws.com/galsanex/ext/3.3.1/js/ext/extensible-all-debug.min.js.gz""></script>" +
						@"<script id=""Ext.UX.TinyMCE"" type=""text/javascript"" src=""/js/ext/Ext.ux.TinyMCE.js""></script>" +
						@"<script id=""TinyMCE"" type=""text/javascript"" src=""/js/tiny_mce/tiny_mce.js""></script>" +
						@"<script id=""GalsanexFramework"" type=""text/javascript"" src=""/GalsanexFramework.ashx?framework=1""></script>" +
						@"<script id=""Jquery.1.7.2"" type=""text/javascript"" src=""https://s3.amazonaws.com/galsanex/jQuery/jquery.1.7.2.min.js.gz""></script>" +
						@"<script id=""Jcrop"" type=""text/javascript"" src=""https://s3.amazonaws.com/galsanex/jQuery/jCrop/js/jquery.Jcrop.min.js.gz""></script>" +
						@"<script id=""Jquery.color"" type=""text/javascript"" src=""https://s3.amazonaws.com/galsanex/jQuery/jCrop/js/jquery.color.min.js.gz""></script>" +
						@"<script id=""Lytebox"" type=""text/javascript"" src=""https://s3.amazonaws.com/galsanex/misc/LightBox/ImageTrakkerLightBox.min.js.gz""></script>" +
						@"<link href=""/Framework_Themes/default/styles-and-icons.min.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/jCrop/css/jquery.Jcrop.min.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/misc/LightBox/ImageTrakkerLightBox.min.css"" type=""text/css"" rel=""stylesheet""></link>";

			// Head content for every other framework is stylesheets only; its scripts come from
			// extFrameworkCode, which goes in the body after the view div.
			var jQueryExtJsCode =
						@"<link href=""//netdna.bootstrapcdn.com/twitter-bootstrap/2.2.2/css/bootstrap-combined.min.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/window/jquery.window.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/alerts/jquery.alerts.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/datepicker/datepicker.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/timepicker/timepicker.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/wysiwyg/bootstrap-wysihtml5.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/wysiwyg/wysiwyg-color.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""/dev/css/tw-shared-specific.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/themes/default/icons.css?v=1"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/wysiwyg/bootstrap-wysihtml5.css"" type=""text/css"" rel=""stylesheet""></link>" +
						@"<link href=""https://s3.amazonaws.com/galsanex/jQuery/wysiwyg/wysiwyg-color.css"" type=""text/css"" rel=""stylesheet""></link>";

			var extFrameworkCode =
				@"<script src='/dev/js/galsanex-framework-public-modern.localhost.min.js' type='text/javascript'></script>" +
				@"<script src='//netdna.bootstrapcdn.com/twitter-bootstrap/2.2.2/js/bootstrap.min.js' type='text/javascript'></script>" +
				@"<script src='http://ajax.googleapis.com/ajax/libs/jqueryui/1.9.2/jquery-ui.min.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/datepicker/bootstrap-datepicker.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/timepicker/bootstrap-timepicker.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/wysiwyg/wysihtml5-0.3.0.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/window/jquery.window.min.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/tmpl/jquery.tmpl.min.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/numeric/jquery.numeric.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/alerts/jquery.alerts.js' type='text/javascript'></script>" +
				@"<script src='https://s3.amazonaws.com/galsanex/jQuery/wysiwyg/bootstrap-wysihtml5.js' type='text/javascript'></script>" +
				@"<script src='/GalsanexFramework.ashx?framework=jquery' type='text/javascript'></script>";

			// Example: framework=bootstrap puts jQueryExtJsCode in the head and extFrameworkCode
			// at the end of the body, while framework=ext puts extJsCode in the head and an empty
			// string in the body.
			var frameworkCode = framework == "ext" ?
				extJsCode : jQueryExtJsCode;
			var jQueryCode = framework == "ext" ? "" : extFrameworkCode;

			// A null or empty layout formats as nothing, so the div gets no layout attribute.
			// Otherwise it becomes an attribute fragment with a leading space: layout=fit gives '
			// layout="fit"'.
			if (!string.IsNullOrEmpty(layout))
				layout = string.Format(@" layout=""{0}""", HttpUtility.HtmlAttributeEncode(layout));

			// Placeholder {3} is the head content; {0}, {1}, {2} and {4} fill the view div's
			// attributes; {5} follows the div in the body.
			context.Response.Write(string.Format(
"<!DOCTYPE html>\r\n" +
"<head>\r\n" +
"\t{3}\r\n" +
"    <title></title>\r\n" +
"</head>\r\n" +
"<body>\r\n" +
"\t<div class=\"tw-view\" viewname=\"{0}\" state=\"{1}\"{2} parameters=\"{4}\"></div>\r\n" +
"\t{5}\r\n" +
"</body>\r\n" +
"</html>",
				viewname, state, layout, frameworkCode, parameters, jQueryCode));
		}
	}
}
