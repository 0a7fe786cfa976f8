/*
 * Holds what is shown as a label: text, an icon class, a tooltip and an HTML override. Static
 * factories build the common combinations, and the two With… methods change one value and return
 * the same object for chaining.
 */
using System;
using System.Web;
using Galsanex.Common.Lib;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Galsanex.Common.Admin.Views
{
    public class LabelConfiguration
    {
        public String Text { get; set; }
        public String IconClass { get; set; }
        public String QuickTip { get; set; }
        public String HtmlOverride { get; set; }

        /// <summary>
        /// Leaves IconClass, QuickTip and HtmlOverride null.
        /// </summary>
        public static LabelConfiguration TextOnly(string text)
        {
            LabelConfiguration result = new LabelConfiguration();
            result.Text = text;
            return result;
        }

        /// <summary>
        /// label and LabelText are other names for the text; icon, Icon, iconClass, iconCssClass,
        /// iconCss, ic and iconCommandName for the icon class.
        /// </summary>
        public static LabelConfiguration TextAndIcon(string text = null, string icon_class = null, string label = null, string LabelText = null,
            string icon = null, string Icon = null, string iconClass = null, string iconCssClass = null, string iconCss = null, string ic = null, string iconCommandName = null)
        {
            // Each ?? chain keeps the first non-null argument in parameter order:
            // TextAndIcon(label: "Save", icon: "x") gives Text "Save" and IconClass "x". An empty
            // string counts as a value, so TextAndIcon("", label: "Save") gives empty Text.
            return new LabelConfiguration()
            {
                Text = text ?? label ?? LabelText,
                IconClass = icon_class ?? icon ?? Icon ?? iconClass ?? iconCssClass ?? iconCss ?? ic ?? iconCommandName
            };
        }

        public static LabelConfiguration IconAndText(string text, string icon_class)
        {
            return TextAndIcon(text, icon_class);
        }

        /// <summary>
        /// Text is an empty string rather than null, and icon_class wins over icon when both are
        /// given.
        /// </summary>
        public static LabelConfiguration IconOnly(string icon_class = null, string icon = null)
        {
            return new LabelConfiguration()
            {
                Text = "",
                IconClass = icon_class ?? icon
            };

        }

        public static LabelConfiguration TextAndIconAndQtip(string text, string icon_class, string qtip)
        {
            return new LabelConfiguration()
            {
                Text = text,
                IconClass = icon_class,
                QuickTip = qtip
            };
        }

        /// <summary>
        /// Unlike IconOnly, Text stays null here.
        /// </summary>
        public static LabelConfiguration IconAndQtip(string icon_class, string qtip)
        {
            return new LabelConfiguration()
            {
                IconClass = icon_class,
                QuickTip = qtip
            };
        }

        public static LabelConfiguration EmptyLabel()
        {
            return new LabelConfiguration()
            {
                Text = "",
            };
        }

        /// <summary>
        /// Only HtmlOverride is set; Text, IconClass and QuickTip stay null.
        /// </summary>
        public static LabelConfiguration Html(string html)
        {
            return new LabelConfiguration()
            {
                HtmlOverride = html
            };
        }

        public LabelConfiguration WithQuicktip(string quicktip)
        {
            this.QuickTip = quicktip;
            return this;
        }

        /// <summary>
        /// Stores the argument in IconClass, the same property the factories fill.
        /// </summary>
        public LabelConfiguration WithIconUrl(string iconcls)
        {
            this.IconClass = iconcls;
            return this;
        }
    }
}
