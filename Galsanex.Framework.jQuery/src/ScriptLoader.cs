/*
 * Builds one JavaScript bundle from text resources embedded with ScriptLoader and writes it to a
 * TextWriter. WriteScripts reads plain scripts in a fixed order, then turns each field and
 * container HTML template into JavaScript through ParseTypeFile, then appends the picklist
 * scripts. Every piece is joined into one string with a blank line after each, and the result is
 * written unminified when there is no HTTP context or the request is local, and minified
 * otherwise. AttachScript separately adds an external script element to a page header, once per
 * key.
 */
namespace Galsanex.Framework.jQuery
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using Microsoft.Ajax.Utilities;
    using Galsanex.Common.Lib.Helpers;

    public static class ScriptLoader
    {
        /// <summary>
        /// Builds the whole bundle in memory before writing, so nothing reaches the writer until
        /// every resource has been read and, where needed, minified.
        /// </summary>
        public static void WriteScripts(TextWriter writer)
        {
            // Each short name is appended to this prefix to form the full resource name, e.g.
            // "js.init.js" becomes "Galsanex.Framework.jQuery.js.init.js".
            string prefix = "Galsanex.Framework.jQuery.";
            // The order of this array is the order in which the scripts appear in the output.
            string[] scripts = {
                "js.init.js",
                "js.ACEMap.js",
                "js.configStore.js",
                "js.formatting.js",
                "js.normalization.js",
                "js.awarenessStores.js",
                "js.securityManager.js",
                "js.requestManager.js",
                "js.modifiers.js",
                "js.viewConfigurationManager.js",
                "js.viewManager.js",
                "js.stateManager.js",
                "js.layoutManager.js",
                "js.renderManager.js",
                "js.interactionManager.js",
                "js.launchManager.js",
                "js.actionManager.js",
                "js.awarenessStore.js",
                "js.fields.autoMaps.js",
                "js.ticketing.js",
                "js.polling.js",
                "js.keymaps.js",
                "js.mask.js",
                "js.cleanup.js",
                "js.main.js",
                "js.interactions.propertyChanged.js",
                "js.interactions.rowDoubleClicked.js",
                "js.interactions.rowSelected.js",
                "js.interactions.rowSelection.js",
                "js.interactions.rowHover.js",
                "js.interactions.invokeAction.js",
                "js.interactions.dirty.js",
                "js.interactions.resetDirty.js",
                "js.interactions.selectionAwareness.js",
                "js.interactions.multiselectionAwareness.js",
                "js.interactions.dirtyAwareness.js",
                "js.interactions.signalAwareness.js",
                "js.interactions.propertyValueAwareness.js",
                "js.interactions.refreshOnPropertyValueAwareness.js",
                "js.interactions.refreshStore.js",
                "js.interactions.operatingOnAwareness.js",
                "js.interactions.hoverAwareness.js",
                "js.interactions.reactions.js"
            };

            // False when there is no current HTTP context, so the check below tests the context
            // again rather than relying on this flag alone.
            bool isLocal = HttpContext.Current != null && HttpContext.Current.Request.IsLocal;

            string functionText = "";

            foreach (string script in scripts)
            {
                // The resource is looked up by its full name together with the ScriptLoader type.
                string tExt = FileHelper.ReadManifestTextFile(prefix + script, typeof(ScriptLoader));
                // Each piece is followed by two newlines, so consecutive scripts stay on separate
                // lines and are not glued together.
                functionText += tExt + "\n\n";
            }
            //////////////////////////////////////////////////////////////////////////////////////////////////
            // FormElements
            Dictionary<string, string> fields = new Dictionary<string, string>
            {
                { "js.fields.textbox.html",                  "fieldTypes.textbox" },
                { "js.fields.urlbox.html",                   "fieldTypes.urlbox" },
                { "js.fields.template.html",                 "fieldTypes.template" },
                { "js.fields.bulkActions.html",              "fieldTypes.bulkActions" },
                { "js.fields.textarea.html",                 "fieldTypes.textarea" },
                { "js.fields.checkbox.html",                 "fieldTypes.checkbox" },
                { "js.fields.password.html",                 "fieldTypes.password" },
                { "js.fields.paging.html",                   "fieldTypes.paging" },
                { "js.fields.search.html",                   "fieldTypes.search" },
                { "js.fields.filters.html",                  "fieldTypes.filters" },
                { "js.fields.filtersintoolbar.html",         "fieldTypes.filtersintoolbar" },
                { "js.fields.systemfilters.html",            "fieldTypes.systemfilters" },
                { "js.fields.systemfilterscategorized.html", "fieldTypes.systemfilterscategorized" },
                { "js.fields.bulkactions.html",              "fieldTypes.bulkactions" },
                { "js.fields.launcher.html",                 "fieldTypes.launcher" },
                { "js.fields.picklist.html",                 "fieldTypes.picklist" },
                { "js.fields.select.html",                   "fieldTypes.select" },
                { "js.fields.datepicker.html",               "fieldTypes.datepicker" },
                { "js.fields.toolbarPicklist.html",          "fieldTypes.toolbarPicklist" },
                { "js.fields.toolbarFilters.html",           "fieldTypes.toolbarFilters" },
                { "js.fields.toolbarGroupedActions.html",    "fieldTypes.toolbarGroupedActions" },
                { "js.fields.launchSystemFilter.html",       "fieldTypes.launchSystemFilter" },
                { "js.fields.numberfield.html",              "fieldTypes.numberfield" },
                { "js.fields.integerfield.html",             "fieldTypes.integerfield" },
                { "js.fields.floatfield.html",               "fieldTypes.floatfield" },
                { "js.fields.moneyfield.html",               "fieldTypes.moneyfield" },
                { "js.fields.timefield.html",                "fieldTypes.timefield" },
                { "js.fields.datetimepicker.html",           "fieldTypes.datetimepicker" },
                { "js.fields.iframe.html",                   "fieldTypes.iframe" },
                { "js.fields.logout.html",                   "fieldTypes.logout" },
                { "js.fields.login.html",                    "fieldTypes.login" },
                { "js.fields.radiogroup.html",               "fieldTypes.radiogroup" },
                { "js.fields.checkboxgroup.html",            "fieldTypes.checkboxgroup" },
                { "js.fields.colorpicker.html",              "fieldTypes.colorpicker" },
                { "js.fields.htmleditor.html",               "fieldTypes.htmleditor" },
                { "js.fields.fileupload.html",               "fieldTypes.fileupload" },
                { "js.fields.simplebutton.html",             "fieldTypes.simplebutton" },
                { "js.fields.label.html",                    "fieldTypes.label" },
                { "js.fields.piechart.html",                 "fieldTypes.piechart" },
                { "js.fields.linechart.html",                "fieldTypes.linechart" },
                { "js.fields.barchart.html",                 "fieldTypes.barchart" },
                { "js.fields.timeline.html",                 "fieldTypes.timeline" },
                { "js.fields.captcha.html",                  "fieldTypes.captcha" },
                { "js.fields.button.html",                   "fieldTypes.button" },
            };

            // Each key names a template resource and its value is the path under $tw that the
            // generated code assigns. Keys are compared case-sensitively, so the two bulk actions
            // entries that differ only in case are distinct keys and both are read.
            foreach (string key in fields.Keys)
            {
                string text = FileHelper.ReadManifestTextFile(prefix + key, typeof(ScriptLoader));
                // ParseTypeFile returns null for empty text; concatenating null in C# adds
                // nothing, so an empty resource contributes only the two newlines.
                string jsTxt = ParseTypeFile(text, fields[key]);
                functionText += jsTxt + "\n\n";
            }

            //////////////////////////////////////////////////////////////////////////////////////////////////
            // Containers
            Dictionary<string, string> containers = new Dictionary<string, string>
            {
                { "js.containers.view.html",        "containerTypes.view" },
                { "js.containers.horizontal.html",  "containerTypes.horizontal" },
                { "js.containers.fieldset.html",    "containerTypes.fieldset"},
                { "js.containers.viewport.html",    "containerTypes.viewport"},
                { "js.containers.grid.html",        "containerTypes.grid" },
                { "js.containers.altgrid.html",     "containerTypes.altgrid" },
                { "js.containers.toolbar.html",     "containerTypes.toolbar" },
                { "js.containers.tabs.html",        "containerTypes.tabs" },
                { "js.containers.subview.html",     "containerTypes.subview" },
                { "js.containers.list.html",        "containerTypes.list" },
                { "js.containers.menutree.html",    "containerTypes.menutree" },
                { "js.containers.calendar.html",    "containerTypes.calendar" },
                { "js.containers.tabitem.html",     "containerTypes.tabitem" },
                { "js.containers.container.html",   "containerTypes.container" },
                { "js.containers.chat.html",        "containerTypes.chat" },
                { "js.containers.login.html",       "containerTypes.login" },
                { "js.containers.modal.html",       "containerTypes.modal" },
                { "js.containers.contextmenu.html", "containerTypes.contextmenu" },
                { "js.containers.menu.html",        "containerTypes.menu" },
                { "js.containers.boxform.html",     "containerTypes.boxform" },
                { "js.containers.tree.html",        "containerTypes.tree" },
                { "js.containers.accordion.html",   "containerTypes.accordion" },
            };

            // Same conversion as for fields, with values under containerTypes instead of
            // fieldTypes.
            foreach (string key in containers.Keys)
            {
                string text = FileHelper.ReadManifestTextFile(prefix + key, typeof(ScriptLoader));
                string jsTxt = ParseTypeFile(text, containers[key]);
                functionText += jsTxt + "\n\n";
            }
            //////////////////////////////////////////////////////////////////////////////////////////////////
            // Pick list control implementations
            scripts = new string[] {
                "js.fields.picklistStatic.js",
                "js.fields.picklistJIT.js",
                "js.fields.picklistDynamic.js"
            };

            // These scripts are appended after every field and container template, so in the
            // output they follow the assignment of $tw.fieldTypes.picklist.
            foreach (string script in scripts)
            {
                string tExt = FileHelper.ReadManifestTextFile(prefix + script, typeof(ScriptLoader));
                functionText += tExt + "\n\n";
            }
            // Without an HTTP context, for example when called outside a web request, the bundle
            // is written as is.
            if (HttpContext.Current == null)
            {
                writer.WriteLine(functionText);
            }
            else
            {
                // Local requests get readable, unminified output.
                if (isLocal)
                {
                    writer.WriteLine(functionText);
                }
                else
                { 
                    // Uses the Microsoft Ajax minifier with default settings on the complete
                    // bundle rather than on each piece.
                    Minifier minifier = new Minifier();
                    string miniFied = minifier.MinifyJavaScript(functionText);
                    writer.WriteLine(miniFied);
                }
            }
        }

        /// <summary>
        /// Splits a template file at its last script tag into markup and script. The markup becomes
        /// a single-quoted string in $tw.&lt;prefix&gt;.tpl, and the script follows with its tags
        /// removed. Example: "&lt;div&gt;a&lt;/div&gt;\n&lt;script&gt;f();&lt;/script&gt;" with
        /// prefix "fieldTypes.textbox" yields "$tw.fieldTypes.textbox = {
        /// };\n$tw.fieldTypes.textbox.tpl = '&lt;div&gt;a&lt;/div&gt;';\n\nf();".
        /// </summary>
        public static string ParseTypeFile(string FileText, string prefix)
        {

            // Null or empty input produces null rather than an empty assignment.
            if (string.IsNullOrEmpty(FileText))
                return null;

            // Only the last "<script" starts the script part; any earlier script tags remain
            // inside the markup string.
            int scriptIndex = FileText.LastIndexOf("<script");
            // With no script tag, the whole text is markup. Otherwise the markup stops one
            // character before the tag, dropping the separator such as the newline in the example.
            // Math.Max keeps the length at zero when the file starts with the tag, where
            // scriptIndex - 1 would be -1 and Substring would throw.
            string htmlText = FileText.Substring(0, scriptIndex < 0 ? FileText.Length : Math.Max(0, scriptIndex - 1));
            // The script part includes the tag itself, which is stripped below.
            string jsText = scriptIndex < 0 ? "" : FileText.Substring(scriptIndex);
            // Single quotes are escaped so the markup fits inside the single-quoted literal, and
            // CR, LF and tabs are removed so the literal stays on one line.
            string tempVarSafeText = htmlText.Replace("\'", "\\'").Replace(Environment.NewLine, "").Replace("\r", "").Replace("\n", "").Replace("\t", "");
            // The doubled braces are string.Format escapes and produce a literal "{ }". The object
            // is created first so that the tpl property can be set on it.
            string jsOutput = string.Format("$tw.{0} = {{ }};\n$tw.{0}.tpl = '{1}';\n\n", prefix, tempVarSafeText);
            // Removes only these three exact tag spellings; a script tag with other attributes or
            // spacing is left in place. Trim drops the whitespace around the script body.
            jsOutput += jsText.Replace("<script type=\"text/javascript\">", "").Replace("</script>", "").Replace("<script>", "").Trim();
            return jsOutput;
        }
        /// <summary>
        /// Adds a script element with the given src to the page header unless a control with the
        /// same key is already there, so repeated calls with one key leave a single element.
        /// </summary>
        static void AttachScript(Page page, string key, string url)
        {
            // A control found under the key that is not an HtmlGenericControl also gives null
            // here, and a new element is then added.
            HtmlGenericControl scriptElement = page.Header.FindControl(key) as HtmlGenericControl;
            if (scriptElement == null)
            {
                // The ID is set to the key so that the FindControl lookup above finds this element
                // on later calls.
                scriptElement = new HtmlGenericControl("script")
                {
                    ID = key
                };
                scriptElement.Attributes.Add("type", "text/javascript");
                scriptElement.Attributes.Add("src", url);
                page.Header.Controls.Add(scriptElement);
            }
        }
    }
}
