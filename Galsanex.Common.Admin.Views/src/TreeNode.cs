using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Serialization;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// One node of a navigation tree (the admin menu, a record's folders): the view, command and
    /// action it opens, and its children. Only the nodes the current user may see go to the client.
    /// </summary>
    public class TreeNode : IGetObjectForSerialization
    {
        public Guid ID { get; set; }
        public string Title { get; set; }
        public string Tooltip { get; set; }
        public string SearchHint { get; set; }
        public string IconUrl { get; set; }
        public string IdentityToken { get; set; }
        public string ViewTypeFullyQualified { get; set; }
        public string Command { get; set; }
        public string ActionPropertyName { get; set; }
        public string PanelLayout { get; set; }
        public Dictionary<string, object> ViewParameters { get; set; }
        public Type OperatingOnType { get; set; }
        public List<Type> MultiOperatingOnType { get; set; }
        public List<ContextMenuConfiguration> ContextMenu { get; set; }
        public string PositionIndicator { get; set; }
        public string RefreshPositionIndicator { get; set; }
        public string RefreshKeyPropertyName { get; set; }
        public bool IsLeaf { get; set; }
        public bool IsDynamicExpand { get; set; }
        public bool DoFullRefresh { get; set; }
        public bool FillJustInTime { get; set; }
        public bool HideWhenNoChildrenOnServer { get; set; }
        public bool DontShowNoneNode { get; set; }
        /// <summary>A group node left out of the tree when none of its children can be seen.</summary>
        public bool HideIfNoChildren { get; set; }
        public bool StartExpanded { get; set; }
        public bool ShowExpandChildrenOptionInContextMenu { get; set; }
        public ViewSecurity SecureWith { get; set; }
        public List<TreeNode> Children { get; set; } = new List<TreeNode>();

        public void AddChild(TreeNode Child)
        {
            Children.Add(Child);
        }

        public void AddChildren(IEnumerable<TreeNode> children)
        {
            Children.AddRange(children);
        }

        /// <summary>True when the node has no SecureWith or the current user passes it.</summary>
        public bool IsSecure()
        {
            return SecureWith == null || SecureWith.IsSecure();
        }

        bool IsVisible()
        {
            return IsSecure() && (!HideIfNoChildren || (Children != null && Children.Any(c => c.IsVisible())));
        }

        /// <summary>The data fields of a tree layout: the node's properties the client reads.</summary>
        public static List<string> GetDataFields()
        {
            return typeof(TreeNode).GetProperties().Where(p => p.Name != "SecureWith").Select(p => p.Name).ToList();
        }

        /// <summary>
        /// The node as sent to the client: its properties without SecureWith, with only the
        /// children the current user can see.
        /// </summary>
        public object GetObjectForSerialization()
        {
            var ret = new Dictionary<string, object>();
            foreach (var name in GetDataFields())
                ret[name] = typeof(TreeNode).GetProperty(name).GetValue(this, null);
            ret["Children"] = Children == null ? null : Children.Where(c => c.IsVisible()).ToList();
            return ret;
        }
    }
}
