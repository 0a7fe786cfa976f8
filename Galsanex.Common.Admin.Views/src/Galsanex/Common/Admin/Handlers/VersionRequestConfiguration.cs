/*
 * Looks up two types by assembly-qualified name and reads the version of the assembly that
 * contains each. It then writes both versions in a WebsiteVersions object, serialized with
 * FrameworkJavascriptSerializer.
 */
using System;
using System.Web;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Common.Admin.Handlers
{
	public class VersionRequestConfiguration
	{
		/// <summary>
		/// Writes the result to response.
		/// </summary>
		/// <param name="context">The context.</param>
		public void WriteResultToResponse(HttpContext context)
		{
			// Type.GetType returns null rather than throwing when a type cannot be found.
			var galsanexVersion = VersionHelper.GetContainingAssemblyVersion(Type.GetType("Galsanex.Platform.Application.Person, Galsanex.Platform.Application"));
			var nopVersion = VersionHelper.GetContainingAssemblyVersion(Type.GetType("NopSolutions.NopCommerce.BusinessLogic.Configuration.NopConfig, Nop.BusinessLogic"));

			var versionData = new WebsiteVersions { GalsanexPlatform = galsanexVersion, NopCommerce = nopVersion };

			context.Response.Write(new FrameworkJavascriptSerializer().Serialize(versionData));
		}
	}
}
