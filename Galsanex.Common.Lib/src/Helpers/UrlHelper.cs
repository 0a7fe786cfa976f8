using System;

namespace Galsanex.Common.Lib.Helpers {

    public class UrlHelper {
        
        /// <summary>
        /// Gets the website base URL.  Only grabs the scheme and domain (http://www.site.example)
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>System.String.</returns>
        /// <remarks>
        /// 
        /// Example of what it gets for site -> http://www.site.example
        /// 
        /// if its not a uri value...simply return it
        /// what this does not support typing partials...except for the uri constructor ability
        /// </remarks>
        public static string GetWebsiteBaseUrl(Uri url) {
            // Authority keeps scheme, host and a non-default port, dropping path and query; a
            // relative Uri throws.
            return url.GetLeftPart(UriPartial.Authority);
        }
    }
}
