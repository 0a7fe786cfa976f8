/*
 * Builds an admin dashboard that lists the entries of the ASP.NET application cache as an HTML
 * table. The Dashboard state runs a lambda that walks HttpContext.Current.Cache and returns one
 * row holding the Summary string. Its LayoutCommand "DASHBOARDFORM" matches DashboardForm, which
 * binds Summary into a template field, and the toolbar's "Close" item refers to the Close action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views {
    public class ViewCacheView : ViewConfiguration {
        [DataField, DoNotEncode]
        public string Summary { get; set; }

        public StateConfiguration Dashboard => new StateConfiguration {
            Command = "DASHBOARD",
            LayoutCommand = "DASHBOARDFORM",
            Method = MethodConfiguration.LambdaMethod(p => { 
                var summary =  "<table>";
                var cash = HttpContext.Current.Cache;
                var size = 0;
                // Each key and value is turned into a string with Convert.ToString and
                // HTML-encoded before going into a cell, so markup inside a cached value shows as
                // text. When the cache is empty, the table has no rows.
                foreach (DictionaryEntry item in cash) {
                    summary += String.Format("<tr><td>{0}</td><td>{1}</td></tr>", HttpUtility.HtmlEncode(Convert.ToString(item.Key)), HttpUtility.HtmlEncode(Convert.ToString(item.Value)));
                }
                summary += "</table>";
                summary = String.Format("<h4>Size Guess: {0}</h4>{1}", size, summary);
                return new List<object>() {new { Summary = summary } };
            })
        };
        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        public LayoutConfiguration DashboardForm => new FormConfiguration {
            LayoutCommand = "DASHBOARDFORM",
            DataFields = new List<string>() { "Summary" },
            Label = LabelConfiguration.TextOnly("Cache Summary"),
            TopToolbar = new List<ToolbarItemConfiguration>() {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration> {
                FieldConfiguration.TemplateField("{{Summary}}")
            }
        };
    }
}
