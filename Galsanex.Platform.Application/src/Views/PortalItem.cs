/*
 * Holds one portal tab entry: its label, target view type, state command and display flags. The
 * constructor starts from the literal label and an inactive state, then overrides both from the
 * PortalTab cache entry for the given ID when one exists. Fluent methods assign a flag and return
 * the same instance so they can be chained onto a constructor call.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// PortalItem
    /// </summary>
    public class PortalItem
    {
        #region fields

        /// <summary>
        /// SnippetCode
        /// </summary>
        public string SnippetCode { get; set; }

        /// <summary>
        /// LabelText
        /// </summary>
        public string LabelText { get; set; }
        /// <summary>
        /// ViewName
        /// </summary>
        public Type ViewName { get; set; }
        /// <summary>
        /// StateCommand
        /// </summary>
        public string StateCommand { get; set; }

        /// <summary>
        /// LayoutCommand
        /// </summary>
        public string LayoutCommand { get; set; }

        /// <summary>
        /// ForceLaunchRoot
        /// </summary>
        public bool ForceLaunchRoot { get; set; }

        /// <summary>
        /// PortalTabID
        /// </summary>
        public Guid PortalTabID { get; set; }
        /// <summary>
        /// Active
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// DontShowByDefault
        /// </summary>
        public bool DontShowByDefault { get { return true; } set {; } }

        #endregion
        #region constructors

        /// <summary>
        /// PortalItem
        /// </summary>
        public PortalItem(Guid PortalTabID, string labeltext, Type viewtype, string statecommand)
        {
            LabelText = labeltext;
            ViewName = viewtype;
            StateCommand = statecommand;
            this.PortalTabID = PortalTabID;
            // Active defaults to false, so a tab with no cache entry stays inactive.
            Active = false;
            // The cached PortalTab, if any, takes precedence over the values passed in.
            var pt = PortalTab.App.GetFromCache(PortalTabID);
            if (pt != null)
            {
                // An empty or null cached title keeps the passed label; for example a cached title
                // "Gifts" replaces "Donate Now", while "" leaves it.
                LabelText = string.IsNullOrEmpty(pt.Title) ? labeltext : pt.Title;
                Active = pt.Active;
            }
        }

        /// <summary>
        /// PortalItem
        /// </summary>
        public PortalItem(Guid PortalTabID, string labeltext, Type viewtype, string statecommand, string SnippetCode)
            : this(PortalTabID, labeltext, viewtype, statecommand)
        {
            // Runs after the chained constructor, so the cache lookup has already happened; the
            // cache never affects SnippetCode.
            this.SnippetCode = SnippetCode;
        }

        #endregion
        #region fluent methods
        /// <summary>
        /// W/ Force Launch Root
        /// </summary>
        public PortalItem WithForceLaunchRoot() { ForceLaunchRoot = true; return this; }
        /// <summary>
        /// W/ Don't Show By Default
        /// </summary>
        public PortalItem WithDontShowByDefault() { DontShowByDefault = true; return this; }
        #endregion
    }
}
