using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Newtonsoft.Json;
using System.Web.UI.WebControls.WebParts;

namespace Galsanex.Common.Admin.Views
{
    ///<summary>Defines the layout and configuration for a SketchOps Tree</summary>
    public class TreeConfiguration : LayoutFieldConfiguration
    {
        ///<summary>Levels to expand</summary>
        ///<remarks>Set to 0 for all, 1 for first level basically</remarks>
        public int LevelsToExpand
        {
            get
            {
                // Defaults to 1, so only the first level opens unless set otherwise; 0 means
                // expand all levels.
                return _levels;
            }
            set
            {
                _levels = value;
            }
        }
        ///<summary>Show the root node?</summary>
        public bool ShowRootNode { get; set; }
        ///<summary>The root node's label; if not specified will use the Text value.</summary>
        public LabelConfiguration RootLabel { get; set; }
        ///<summary>Width/Height of the tree</summary>
        public SizeConfiguration Size { get; set; }
        ///<summary>The command to call when an item is double clicked in the tree.</summary>
        public string OverrideDynamicActionCommand { get; set; }
        ///<summary>The list to operate on that is specified in the dynamic action command (see ViewState.TemplateWindowProvider)</summary>
        public Type OverrideListForOperatingOnType { get; set; }
        ///<summary>The initial text to put on the tree (reset filters)</summary>
        public string InitialTemplateText { get; set; }
        /// <summary>The configured javascript input mask.</summary>
        public string Mask { get; set; }
        /// <summary>Whether or not to send in body, if this isn't specified will send in newvalue.</summary>
        /// <remarks>Cannot use with anything more than filter boxes..there's no way to know.</remarks>
        public bool MaskBody { get; set; }
        ///<summary>The initial tree node's chilren</summary>
        public List<TreeNode> Children { get; set; }
        ///<summary>Always returns LayoutType.Tree</summary>
        public override LayoutFieldType Type
        {
            // Fixed to Tree and has no setter, so this configuration cannot be turned into another
            // layout field type.
            get { return LayoutFieldType.Tree; }
        }
        //Private variable
        private int _levels = 1;
    }
}
