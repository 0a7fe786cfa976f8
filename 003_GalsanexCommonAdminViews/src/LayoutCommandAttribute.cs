using System;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Names the layout command of a LayoutConfiguration property (the layout itself still sets
    /// its LayoutCommand, which is what GetLayouts keys on).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LayoutCommandAttribute : Attribute
    {
        public string LayoutCommand { get; set; }

        public LayoutCommandAttribute(string LayoutCommand)
        {
            this.LayoutCommand = LayoutCommand;
        }
    }
}
