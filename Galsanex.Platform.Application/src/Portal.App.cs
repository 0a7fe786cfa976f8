/*
 * Builds the editor's tree of portal tabs by walking the tab layout declared in the portal view
 * classes and merging each node with its stored PortalTab record and matching Snippet record.
 * GetFullPortalTabShape loads both record lists once and passes them down, so every lookup during
 * the walk is an in-memory search. GetPortalBaseChildren reads a PortalViewBase's top tabs and
 * recurses into MAIN tabs. Other tabs go to GetPortalNonBaseChildren, which follows a screen's
 * grid double-click until it reaches a tab container whose subviews carry tab IDs. Each node's
 * DisplayForEditor holds its breadcrumb path from the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Data.SqlClient;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;

using System.Xml.Serialization;

using Newtonsoft.Json;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public class Portal
    {

       public class App
       {
            public static List<PortalTab.Full> GetFullPortalTabShape()
             {
                    // Both lists are read once here and shared by every level of the recursion, so
                    // a record saved after this point is not reflected in the returned tree.
                    var cache = PortalTab.App.Search().PagedData;
                    var snippetcache = Snippet.App.Search().PagedData;

                    PortalViewBase view = ViewConfiguration.CreateInstance(typeof(UserPortalView).GetFullName()) as PortalViewBase;

                    // A null parent title marks the root level, so top-level breadcrumbs have no
                    // leading separator.
                    return GetPortalBaseChildren(view, cache, snippetcache, null);
            }

            /// <summary>
            /// Builds one node per top tab of PortalView. Cache and SnippetCache are the full
            /// record lists, and ParentTitle is the breadcrumb of the node these tabs hang under.
            /// </summary>
            private static List<PortalTab.Full> GetPortalBaseChildren(PortalViewBase PortalView, List<PortalTab.Full> Cache, List<Snippet.Full> SnippetCache, string ParentTitle)
            {
                PortalView.InAdminMode = true; // to show all, no matter what the portal tab level security is

                var tabs = PortalView.TopTabs;

                return tabs.Select(tab => {
                    var view = System.Activator.CreateInstance(tab.ViewName) as ViewConfiguration;
                    var basev = view as PortalViewBase;

                    // The tab's own snippet code wins; otherwise the intro snippet of its view is
                    // used, which exists only when that view is a PortalViewBase.
                    var snippetcode = tab.SnippetCode ?? basev?.IntroSnippetCode;

                    var record = Cache.Where(x => x.PortalTabID == tab.PortalTabID).FirstOrDefault();
                    // A null or empty code skips the lookup, so ActiveSnippet ends up false.
                    var snippetrecord = (!string.IsNullOrEmpty(snippetcode)) ? SnippetCache.Where(x => x.UniqueCode == snippetcode).FirstOrDefault() : null;

                    // Stored values override code-defined ones: an empty stored title falls back
                    // to LabelText, and with no record the tab is active unless flagged
                    // DontShowByDefault.
                    var item = new PortalTab.Full
                    {
                        PortalTabID = tab.PortalTabID,
                        Title = (record != null && !String.IsNullOrEmpty(record.Title)) ? record.Title : tab.LabelText, 
                        Active = (record != null) ? record.Active : !tab.DontShowByDefault && true,
                        SnippetCode = snippetcode,
                        ActiveSnippet = (snippetrecord != null && snippetrecord.Active)
                    }; // end of PortalTab.Full

                    // Example: ParentTitle "Home" and title "Orders" give "Home > Orders"; at the
                    // root the result is just "Orders".
                    item.DisplayForEditor = ParentTitle + (string.IsNullOrEmpty(ParentTitle) ? "": " > ") + item.Title;

                    // Only a MAIN tab whose view is itself a PortalViewBase is walked as a nested
                    // portal; other tabs are resolved through their screen's layout, which may
                    // return null and leave Children null.
                    var children = ((tab.StateCommand == "MAIN") && (basev != null))         ? 
                                        GetPortalBaseChildren(basev, Cache, SnippetCache, item.DisplayForEditor)
                                     :  GetPortalNonBaseChildren(tab, Cache, SnippetCache, item.DisplayForEditor);

                    item.Children = children;

                    return item;

                }).ToList();
            }

            /// <summary>
            /// Finds the portal tabs reachable from one screen by resolving its view, state and
            /// layout, then either following the grid's double-click to the screen it opens or
            /// listing the PortalTabID-bearing subviews of the first tab container. Returns null
            /// when any step finds nothing.
            /// </summary>
            private static List<PortalTab.Full> GetPortalNonBaseChildren(PortalItem item, List<PortalTab.Full> Cache, List<Snippet.Full> SnippetCache, string ParentTitle)
            {
                var view = System.Activator.CreateInstance(item.ViewName) as ViewConfiguration;
                if (view != null)
                {
                    // The item's layout command takes precedence over the state's.
                    var acceptable = view.GetActionable(item.StateCommand) as StateConfiguration;
                    if (acceptable != null)
                    {
                        var layout = view.GetLayout(item.LayoutCommand ?? acceptable.LayoutCommand);
                        if (layout != null)
                        {
                            // Tabs are examined only when the layout has no grid; a grid whose
                            // double-click resolves to nothing ends the walk with null.
                            var grid = layout.Items.GetFirstGrid();
                            if (grid != null)
                            {
                                var doubleclick = grid.DoubleClickPropertyName;
                                if (!String.IsNullOrEmpty(doubleclick))
                                {
                                    // A double-click that opens another view is followed through a
                                    // synthetic item with an empty ID. ParentTitle is passed
                                    // unchanged, so tabs found there sit directly under the
                                    // current node.
                                    var viewlink = view.GetViewLink(doubleclick);
                                    if (viewlink != null)
                                    {
                                        var portalitem = new PortalItem(Guid.Empty, null, viewlink.ViewName, viewlink.Command);
                                        portalitem.LayoutCommand = viewlink.LayoutCommand;
                                        return GetPortalNonBaseChildren(portalitem, Cache, SnippetCache, ParentTitle);
                                    }

                                    // Otherwise the double-click may name a state of the same
                                    // view, and the walk continues on that state's layout.
                                    var state = (view.GetActionableByPropertyName(doubleclick) as StateConfiguration);
                                    if (state != null)
                                    {
                                        var portalitem = new PortalItem(Guid.Empty, null, view.GetType(), state.Command);
                                        portalitem.LayoutCommand = state.LayoutCommand;
                                        return GetPortalNonBaseChildren(portalitem, Cache, SnippetCache, ParentTitle);
                                    }

                                }
                            }
                            else
                            {
                                // Get all the tabs
                                var tab = layout.Items.GetFirstTabs();
                                if (tab != null)
                                {
                                    var items = new List<PortalTab.Full>();

                                    foreach(var child in tab.Items)
                                    {
                                        var subitem = child as SubviewConfiguration;
                                        if (subitem != null)
                                        {
                                            var tabid = subitem.PortalTabID;
                                            // Subviews without a PortalTabID are skipped.
                                            if (tabid != null)
                                            { 
                                                // The label text is the default title; a non-empty
                                                // stored title replaces it.
                                                var title = (subitem.Label == null) ? "" : subitem.Label.Text;

                                                var record = Cache.Where(x => x.PortalTabID == tabid.Value).FirstOrDefault();
                                                if (record != null && !String.IsNullOrEmpty(record.Title))
                                                    title = record.Title;

                                                // Unlike top tabs, a subview tab without a stored
                                                // record is inactive, and it takes the snippet code
                                                // of the item that reached this screen.
                                                var portalitem = new PortalTab.Full
                                                {
                                                    PortalTabID = tabid.Value,
                                                    Title = title,
                                                    Active = (record != null) ? record.Active : false,
                                                    SnippetCode = item.SnippetCode
                                                }; // end of PortalTab.Full

                                                if (!string.IsNullOrEmpty(portalitem.SnippetCode))
                                                {
                                                    var snippetrecord = SnippetCache.Where(x => x.UniqueCode == portalitem.SnippetCode).FirstOrDefault();
                                                    if (snippetrecord != null && snippetrecord.Active)
                                                    {
                                                        portalitem.ActiveSnippet = true;
                                                    }
                                                }

                                                // ParentTitle here is always an existing node's
                                                // breadcrumb, so the separator is added
                                                // unconditionally.
                                                portalitem.DisplayForEditor = ParentTitle + " > " + portalitem.Title;

                                                items.Add(portalitem);
                                            }
                                        }
                                    }

                                    // These nodes are leaves; their Children stay null.
                                    return items;
                                }
                            }
                        }
                    }                    
                }

                return null;
            }
       }

    }
}
