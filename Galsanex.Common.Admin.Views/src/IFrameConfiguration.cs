/*
 * Configures an iframe layout item: source URL, optional stylesheet link, loading HTML, ticket use
 * and a list of content window property names. The static Simple overloads build on one another,
 * each adding one setting to a simpler overload's result. The With methods set one value and
 * return the same instance for chaining.
 */
using System;
using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class IFrameConfiguration : LayoutFieldConfiguration
    {
        public string Src { get; set; }
        public List<string> ContentWindowProperties { get; set; }

        public static IFrameConfiguration Simple(string src)
        {
            return new IFrameConfiguration() { Src = src };
        }
        /// <summary>
        /// Same as Simple(src) with UseTicket set; WithTickets does the same to an existing
        /// instance.
        /// </summary>
        public static IFrameConfiguration SimpleWithTicket(string src)
        {
            return new IFrameConfiguration() { Src = src, UseTicket = true };
        }

        public IFrameConfiguration WithLoadingHtml(string html)
        {
            this.LoadingHtml = html;
            return this;
        }

        /// <summary>
        /// Builds on the two-argument overload, then adds the stylesheet link.
        /// </summary>
        public static IFrameConfiguration Simple(string src, string css_link, List<string> content_window_properties)
        {
            var result = Simple(src, content_window_properties);
            result.CssLink = css_link;
            return result;
        }
        public static IFrameConfiguration Simple(string src, List<string> content_window_properties)
        {
            var result = Simple(src);
            result.ContentWindowProperties = content_window_properties;
            return result;
        }

        public string CssLink { get; set; }

        public bool UseTicket { get; set; }

        public IFrameConfiguration WithTickets()
        {
            this.UseTicket = true;
            return this;
        }

        public string LoadingHtml { get; set; }

        public override LayoutFieldType Type => LayoutFieldType.IFrame;
    }
}
