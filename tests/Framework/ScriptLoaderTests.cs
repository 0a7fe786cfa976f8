using System.IO;
using Galsanex.Framework.jQuery;
using Xunit;

namespace Galsanex.Tests.Framework
{
    /// <summary>
    /// The framework's client as GalsanexFramework.ashx?framework=jquery2 serves it: ScriptLoader's bundle
    /// of Galsanex.Framework.jQuery's embedded scripts and templates (written readable outside a request).
    /// </summary>
    public class ScriptLoaderTests
    {
        [Fact]
        public void BundleHoldsTheLauncherAndTheTemplatesTheLoginFormUses()
        {
            var output = new StringWriter();
            ScriptLoader.WriteScripts(output);
            string bundle = output.ToString();

            // The launcher: each <div class="tw-view" viewname=… state=…> of a page, run through the handler.
            Assert.Contains("$('div.tw-view')", bundle);
            Assert.Contains("$tw.runAction = function", bundle);
            Assert.Contains("action: JSON.stringify({ View: viewName, Command: command })", bundle);

            // LoginView's LOGINFORM: a view panel, horizontal containers, a fieldset, text, password,
            // button, template and logout fields, each a template turned into $tw.*Types.*.tpl.
            foreach (var type in new[] { "containerTypes.view", "containerTypes.horizontal", "containerTypes.fieldset",
                "fieldTypes.textbox", "fieldTypes.password", "fieldTypes.button", "fieldTypes.template", "fieldTypes.logout" })
                Assert.Contains("$tw." + type + ".tpl = '<", bundle);
            Assert.Contains("data-prop=\"{{Name}}\"", bundle);

            // The public forms' own field kinds: the donation form's captcha and sign-in link, the
            // reference request's file, a time of day.
            foreach (var type in new[] { "captcha", "fileupload", "timefield", "login" })
                Assert.Contains("$tw.fieldTypes." + type + ".tpl = '<", bundle);

            // forms/calendar's calendar container (PublicEventCalendarView's CALENDAR layout).
            Assert.Contains("$tw.containerTypes.calendar.tpl = '<", bundle);
        }
    }
}
