/*
 * Base for each entry in a layout's Items: it carries the bound property name, an injection token,
 * a label, a CSS class and security settings, and each subclass states its kind through Type. The
 * With… methods set one value and return the entry for chaining.
 */
using System;
using System.Xml.Serialization;

namespace Galsanex.Common.Admin.Views
{
    public abstract class LayoutFieldConfiguration
    {
        public abstract LayoutFieldType Type { get; }

        public String PropertyName { get; set; }
        public String InjectionToken { get; set; }
        public LabelConfiguration Label { get; set; }
        public String CssClass { get; set; }

        /// <summary>
        /// XmlIgnore leaves SecureWith out of XmlSerializer output, so it is not restored when the
        /// entry is read back from XML.
        /// </summary>
        [XmlIgnore]
        public ViewSecurity SecureWith { get; set; }
        public SecurityBehaviorConfiguration SecurityBehavior { get; set; }

        public LayoutFieldConfiguration WithCssClass(string CssClass)
        {
            this.CssClass = CssClass;
            return this;
        }

        public LayoutFieldConfiguration WithInjectionToken(string InjectionToken)
        {
            this.InjectionToken = InjectionToken;
            return this;
        }

        public LayoutFieldConfiguration WithLabel(LabelConfiguration label)
        {
            this.Label = label;
            return this;
        }
    }
}
