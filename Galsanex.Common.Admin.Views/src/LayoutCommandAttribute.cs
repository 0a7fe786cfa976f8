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

    /// <summary>
    /// Marks a layout property that is built from another layout after its adjustment
    /// (RunAdjustment); a marker, read by nothing else.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LayoutAdjusterAttribute : Attribute
    {
    }
}
