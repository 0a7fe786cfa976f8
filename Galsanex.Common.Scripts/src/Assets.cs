using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Scripts
{
    /// <summary>
    /// A javascript library/plugin
    /// </summary>
    public class js : ScriptPath
    {
    }

    /// <summary>
    /// A CSS stylesheet resource (library or otherwise)
    /// </summary>
    public class css : ScriptPath
    {

        public override bool Stylesheet
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// An addressable JS or CSS source path
    /// </summary>
    public class ScriptPath
    {
        /// <summary>
        /// Version of the file for distribution
        /// </summary>
        public string StandardPath { get; set; }
        /// <summary>
        /// Version of the file in GZipped output form.
        /// </summary>
        public string GZippedPath { get; set; }

        /// <summary>
        /// Version of the file to support local development
        /// </summary>
        public string LocalhostPath { get; set; }

                /// <summary>
        /// Virtual method overridden to return True if the script should be attached as a Stylesheet (Link) rather than Javascript (Script)
        /// </summary>
        public virtual bool Stylesheet
        {
            get { return false; }
        }

        /// <summary>
        /// A localhost request always gets LocalhostPath, even when it is null. The caller drops
        /// null or empty paths, so an entry with only LocalhostPath loads only locally, and one
        /// without it never loads locally. The gzipped file is used only when one is defined.
        /// </summary>
        public string SelectPath(bool gzip, bool localhost)
        {
            if (localhost) return LocalhostPath;
            
            if (gzip && !string.IsNullOrEmpty(GZippedPath))
                return GZippedPath;

            return StandardPath;
        }
    }

    /// <summary>
    /// Defines a set of scripts to add to the head and tail
    /// </summary>
    public class ScriptSetup
    {
        public List<ScriptPath> Head = new List<ScriptPath>();
        public List<ScriptPath> Tail = new List<ScriptPath>();
    }

    /// <summary>
    /// Contains a measure of metadata about a single script library (or file/package, for that matter)
    /// </summary>
    public class ScriptLibraryRequirement
    {
        /// <summary>
        /// Paths to files that load into the Head section of the HTML document
        /// </summary>
        public List<ScriptPath> HeadPaths;
        /// <summary>
        /// Paths to files that load at the end of the HTML document, just before the close body tag
        /// </summary>
        public List<ScriptPath> TailPaths;
        /// <summary>
        /// List of libraries/requirements that must be attached BEFORE this one 
        /// </summary>
        public List<ScriptLibraries> Requires;

        /// <summary>
        /// When set to TRUE, files in the tail section will be Packaged into one file and
        /// that file will be cached on the web server for future hits.
        /// 
        /// Any file not on the server (such as the JCrop plugin) will be ignored from the Packaging and
        /// loaded as-is, the package will attach after unpackaged files.
        /// </summary>
        public bool PackageAndCacheOnServer;
    }

    public class RequirementsDictionary {

        /// <summary>
        /// Computed cache breaking string; this value should change when new application versions are deployed.
        /// 
        /// It is a pseudo-random assignment that won't change over time so caching will be effective, but it will change 
        /// with a new deployment because the runtime of the app will be influenced randomly by the deployment time.
        /// </summary>
        public static string CacheBreaker
        {
            // A new seed is taken on each read; the sum of millisecond, second and minute lies
            // between 0 and 1117. The result is always six digits, from 100000 to 999998. Because
            // the dictionary is static readonly, its URLs keep the values read at type
            // initialization for the life of the app domain.
            get
            {
                Random generator = new Random(DateTime.Now.Millisecond + DateTime.Now.Second + DateTime.Now.Minute);
                return generator.Next(100000, 999999).ToString();
            }
        }

        /// <summary>
        /// Master directory of scripts and requirements.
        /// </summary>
        public static readonly Dictionary<ScriptLibraries, ScriptLibraryRequirement> Requires = new Dictionary<ScriptLibraries, ScriptLibraryRequirement>
        {
            {
                ScriptLibraries.jQuery, new ScriptLibraryRequirement
                {
                    HeadPaths = new List<ScriptPath>
                    {
                        new js {
                            StandardPath = "https://assets.example/Assets/JalmeVo-JS/jalmevo-js-3.1.1.min.js", 
                            LocalhostPath = "https://assets.example/Assets/JalmeVo-JS/jalmevo-js-3.1.1.min.js"
                        }
                    }
                }
            },
            {
                ScriptLibraries.GalsanexJqueryFrameworkForPublic, new ScriptLibraryRequirement 
                { 
                    Requires = new List<ScriptLibraries> {ScriptLibraries.jQuery},
                    HeadPaths = new List<ScriptPath>
                    {
                        new css{
                            LocalhostPath = "/dev/css/galsanex-framework-public-modern.localhost.min.css?v=" + CacheBreaker,
                            StandardPath = "https://assets.example/framework/{Version}/assets/css/galsanex-framework-public-modern.min.css?v=" + CacheBreaker
                        },
                        new css{
                            LocalhostPath = "/dev/css/tw-shared-specific.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/tw-public-specific.css"
                        }
                    },
                    TailPaths = new List<ScriptPath>
                    {
                        new js{StandardPath = "https://assets.example/framework/{Version}/assets/js/galsanex-framework-public-modern.min.js?v=" + CacheBreaker},
                        new js{LocalhostPath = "/dev/js/galsanex-framework-public-modern.localhost.min.js?v=" + CacheBreaker},
                        // on localhost always get the latest dynamically from dev
                        new js{LocalhostPath = "/GalsanexFramework.ashx?framework=jquery2"}
                    }
                }
            },
            {
                ScriptLibraries.GalsanexJqueryFrameworkForPublicIE, new ScriptLibraryRequirement 
                { 
                    Requires = new List<ScriptLibraries> {ScriptLibraries.jQuery},
                    HeadPaths = new List<ScriptPath>
                    {
                        new css{
                            LocalhostPath = "/dev/css/bootstrap-public.min.css",
                            StandardPath = "/dev/css/bootstrap-public.min.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/font-awesome.min.css",
                            StandardPath = "/dev/css/font-awesome.min.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/jquery-ui-1.10.3.custom.min.css",
                            StandardPath = "/dev/css/jquery-ui-1.10.3.custom.min.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/datepicker.css",
                            StandardPath = "/dev/css/datepicker.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/bootstrap-timepicker.css",
                            StandardPath = "/dev/css/bootstrap-timepicker.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/bootstrap-colorpicker.min.css",
                            StandardPath = "/dev/css/bootstrap-colorpicker.min.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/fullcalendar.css",
                            StandardPath = "/dev/css/fullcalendar.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/ace-fonts.css",
                            StandardPath = "/dev/css/ace-fonts.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/ace-public.min.css",
                            StandardPath = "/dev/css/ace-public.min.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/ace-skins.min.css",
                            StandardPath = "/dev/css/ace-skins.min.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/ace-ie.min.css",
                            StandardPath = "/dev/css/ace-ie.min.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/select2.css",
                            StandardPath = "/dev/css/select2.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/select2-bootstrap.css",
                            StandardPath = "/dev/css/select2-bootstrap.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/tw-shared-specific.css",
                            StandardPath = "/dev/css/tw-shared-specific.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/tw-public-specific.css",
                            StandardPath = "/dev/css/tw-public-specific.css"
                        }
                    },
                    TailPaths = new List<ScriptPath>
                    {
                        new js{
                            StandardPath = "/dev/js/galsanex-framework-public-modern.localhost.min.js",
                            LocalhostPath = "/dev/js/galsanex-framework-public-modern.localhost.min.js"
                        },
                        new js{
                             LocalhostPath = "/GalsanexFramework.ashx?framework=jquery2",
                            StandardPath = "/GalsanexFramework.ashx?framework=jquery2"
                        }
                    }
                }
            },
            {
                ScriptLibraries.GalsanexJqueryFrameworkForAdmin, new ScriptLibraryRequirement 
                { 
                    PackageAndCacheOnServer = true,  
                    Requires = new List<ScriptLibraries> {ScriptLibraries.jQuery},
                    HeadPaths = new List<ScriptPath>
                    {
                        new css{
                            LocalhostPath = "/dev/css/galsanex-framework-admin-modern.localhost.min.css?v=" + CacheBreaker,
                            StandardPath = "https://assets.example/framework/{Version}/assets/css/galsanex-framework-admin-modern.min.css?v=" + CacheBreaker
                        },
                        new css{
                            LocalhostPath = "/dev/css/tw-shared-specific.css"
                        },
                        new css{
                            LocalhostPath = "/dev/css/tw-admin-specific.css"
                        }
                    },
                    TailPaths = new List<ScriptPath>
                    {
                        new js{StandardPath = "https://assets.example/framework/{Version}/assets/js/galsanex-framework-admin-modern.min.js?v=" + CacheBreaker},
                        new js{LocalhostPath = "/dev/js/galsanex-framework-admin-modern.localhost.min.js?v=" + CacheBreaker},
                        // on localhost always get the latest dynamically from dev
                        new js{LocalhostPath = "/GalsanexFramework.ashx?framework=jquery2"}
                    }
                }
 
            },
            {
                 ScriptLibraries.Lytebox, new ScriptLibraryRequirement 
                 {
                    HeadPaths = new List<ScriptPath> 
                    {
                        new js         
                        {
                            StandardPath = "//static.example/misc/LightBox/lytebox.min.js",
                            GZippedPath = "//static.example/misc/LightBox/lytebox.min.js.gz"
                        },
                        new css         
                        {
                            LocalhostPath = "//static.example/misc/LightBox/lytebox.css",
                            StandardPath = "//static.example/misc/LightBox/lytebox.min.css",
                            GZippedPath = "//static.example/misc/LightBox/lytebox.min.css.gz"
                        }
                    }
                 }
            },

            {
                 ScriptLibraries.jTweetsAnywhere, new ScriptLibraryRequirement 
                 {
                    HeadPaths = new List<ScriptPath> 
                    {
                        new css         
                        {
                            LocalhostPath = "//static.example/jQuery/jTweetsAnywhere/jquery.jtweetsanywhere-1.3.1.css",
                            StandardPath = "//static.example/jQuery/jTweetsAnywhere/jquery.jtweetsanywhere-1.3.1.min.css",
                            GZippedPath = "//static.example/jQuery/jTweetsAnywhere/jquery.jtweetsanywhere-1.3.1.min.css.gz"
                        }
                    },
                    TailPaths = new List<ScriptPath> 
                    {
                        new js 
                        {
                            StandardPath = "//static.example/jQuery/jTweetsAnywhere/jquery.jtweetsanywhere-1.3.1.min.js",
                            GZippedPath = "//static.example/jQuery/jTweetsAnywhere/jquery.jtweetsanywhere-1.3.1.min.js.gz"
                        }
                    }
                 }
            }

        };
    }

    /// <summary>
    /// Key listing all pre-pathed Galsanex Scripts, Frameworks and Libraries.
    /// </summary>
    public enum ScriptLibraries
    {
        jQuery, 
        Lytebox,
        ShareThis,
        ExtForAdmin,
        TwitterBootstrap,
        GalsanexExtFrameworkForAdmin,
        GalsanexExtFrameworkForPublic,
        GalsanexJqueryFrameworkForPublic,
        GalsanexJqueryFrameworkForPublicIE,
        GalsanexJqueryFrameworkForAdmin,
        GalsanexJqueryCSS,
        ExtensibleCalendar,
        jTweetsAnywhere,
        TinyMCE,
        MultiSelect,
        WebFontOpenSans,
        JqueryNoConflict,
        Grid,
        GalsanexFramework = GalsanexJqueryFrameworkForPublic,
        GalsanexFrameworkWithJQuery = GalsanexJqueryFrameworkForPublic,
    }

    public static class GalsanexScriptManager
    {
        public static List<ScriptLibraries> Required
        {
            get
            {
                // The list lives in HttpContext.Items, so requirements are per request. When
                // nothing is stored yet, a fresh unsaved list is returned, which is why Require
                // writes it back.
                var returnVal = HttpContext.Current.Items["__requires"] as List<ScriptLibraries>;
                if (returnVal == null) returnVal = new List<ScriptLibraries>();
                return returnVal;
            }
            set
            {
                HttpContext.Current.Items["__requires"] = value;
            }
        }

        public static List<ScriptLibraries> Ignored
        {
            get
            {
                var returnVal = HttpContext.Current.Items["__ignored"] as List<ScriptLibraries>;
                if (returnVal == null) returnVal = new List<ScriptLibraries>();
                return returnVal;
            }
            set
            {
                HttpContext.Current.Items["__ignored"] = value;
            }
        }

        public static void Require(ScriptLibraries Requires)
        {
            var reqs = GalsanexScriptManager.Required;
            if (!reqs.Contains(Requires))
                reqs.Add(Requires);

            // Writing back is needed because the getter's fresh list is not stored when none
            // existed.
            GalsanexScriptManager.Required = reqs;
        }

        public static void Ignore(ScriptLibraries Ignore)
        {
            var reqs = GalsanexScriptManager.Ignored;
            if (!reqs.Contains(Ignore))
                reqs.Add(Ignore);

            // Writing back is needed for the same reason as in Require.
            GalsanexScriptManager.Ignored = reqs;
        }

        public static bool IsIE8OrLess
        {
            // Convert.ToDecimal uses the server's current culture to parse the version string.
            get { return (HttpContext.Current != null && HttpContext.Current.Request.Browser.Browser == "IE" && Convert.ToDecimal(HttpContext.Current.Request.Browser.Version) < 9.0M); }
        }

        public static bool IsIE9OrLess
        {
            get { return (HttpContext.Current != null && HttpContext.Current.Request.Browser.Browser == "IE" && Convert.ToDecimal(HttpContext.Current.Request.Browser.Version) <= 9.0M); }
        }

        /// <summary>
        /// Attaches all Requested Scripts and CSS appropriate to the context of the Page.
        /// 
        /// This should be called last, from OnLoad, so scripts all attach in the proper order.
        /// 
        /// We use StartupScript and NOT RegisterClientScript because RAD doesn't allow some controls to register client scripts if they are inside another control
        /// (Particularly RadEditor inside of RadPane seems to be a problem)
        /// </summary>
        public static void AttachScripts(Page page)
        {
            // Chooses the legacy file names for both head and tail paths below.
            var isIE9OrLess = IsIE9OrLess;
            var reqs = GalsanexScriptManager.Required;
            var ignored = GalsanexScriptManager.Ignored;

            if (reqs != null)
            {
                const bool gzip = true;

                // this compound test checks if we're local or want the locally hosted versions (via subdomains)
                bool localhost = (page.Request.IsLocal || page.Request.Url.Host.StartsWith("master.") || page.Request.Url.Host.StartsWith("currentrelease.") || page.Request.Url.Host.StartsWith("qa.")) || page.Request.Url.Host.StartsWith("devbox.");

                var ss = CalculateScriptSetup(reqs, ignored);
                if (ss != null)
                {
                    if (ss.Head != null)
                    {
                        foreach (var pp in ss.Head)
                        {
                            var path = pp.SelectPath(gzip, localhost);
                            if (!string.IsNullOrEmpty(path))
                            {
                                // Legacy IE gets the prebuilt legacy files instead. For example,
                                // "/dev/css/galsanex-framework-public-modern.localhost.min.css"
                                // becomes "/dev/css/galsanex-framework-public-ielegacy.min.css".
                                // Paths without these words pass through unchanged.
                                if (isIE9OrLess) path = path.Replace("modern", "ielegacy").Replace(".localhost", "");
                                Attach(path, pp.Stylesheet, page);
                            }
                        }
                    }

                    if (ss.Tail != null)
                    {
                        foreach (var pp in ss.Tail)
                        {
                            var path = pp.SelectPath(gzip, localhost);
                            if (!string.IsNullOrEmpty(path))
                            {
                                if (isIE9OrLess) path = path.Replace("modern", "ielegacy").Replace(".localhost", "");
                                AttachTail(path, pp.Stylesheet, page);
                            }
                        }
                    }
                }
            }

            // Resets only the required list; the ignored list stays in the request items.
            GalsanexScriptManager.Required = null; // clears require state if this is a postback
        }

        /// <summary>
        /// Attaches meta elements (favicon, description, author, keywords, and title) appropriate to the context of the Page.
        /// 
        /// This should be called last, from OnLoad, so meta elements mirror the rendered page context.
        /// 
        /// This method will base its behavior on branding values found in app settings.
        /// </summary>
        public static void AttachMetaAndTitle(Page page, string Title)
        {
            // The favicon always points to this fixed file name under the branding logo directory.
            string logoPath = RebrandingConfig.LogoDirectoryUrl + "JalmeVo-logo-transparent-logo-only-square-300px.png";


            var favicon = new HtmlLink();
            favicon.Attributes["rel"] = "shortcut icon";
            favicon.Href = logoPath;
            favicon.Attributes["type"] = "image/x-icon";
            page.Header.Controls.Add(favicon);

            var description = new HtmlMeta();
            description.Name = "description";
            description.Content = RebrandingConfig.MetaDescription;
            page.Header.Controls.Add(description);

            var author = new HtmlMeta();
            author.Name = "author";
            author.Content = RebrandingConfig.MetaAuthor;
            page.Header.Controls.Add(author);

            var keywords = new HtmlMeta();
            keywords.Name = "keywords";
            keywords.Content = RebrandingConfig.MetaKeywords;
            page.Header.Controls.Add(keywords);

            page.Title = Title;
        }

        private static void Attach(string path, bool stylesheet, Page page)
        {
            HtmlHead head = page.Header;

            Literal csstoken = head.FindControl("GalsanexStylesheetToken") as Literal;

            Assembly assembly = Assembly.GetAssembly(typeof (Galsanex.Framework.jQuery.ScriptLoader));
            Version version = assembly.GetName().Version;
            string frameworkVersion = version.Major + "." + version.Minor.ToString("00") + "." + version.Revision.ToString("00");

            path = path.Replace("{Version}", frameworkVersion);

            if (stylesheet)
            {
                // When the page provides this literal, stylesheets are written at its position, in
                // request order, instead of being appended to the end of the head.
                if (csstoken != null)
                {
                    csstoken.Text += string.Format("<link href=\"{0}\" type=\"text/css\" rel=\"stylesheet\" />", path);
                }
                else
                {
                    HtmlGenericControl link = new HtmlGenericControl("link");
                    link.Attributes.Add("href", path);
                    link.Attributes.Add("type", "text/css");
                    link.Attributes.Add("rel", "stylesheet");
                    head.Controls.Add(link);
                }
            }
            else
            {
                HtmlGenericControl script = new HtmlGenericControl("script");
                script.Attributes.Add("type", "text/javascript");
                script.Attributes.Add("src", path);

                // A file ending in jquery.min.js is moved to the very front of the head so it
                // loads before any plugin registered earlier.
                if (path.EndsWith("jquery.min.js"))
                    head.Controls.AddAt(0, script);
                else
                    head.Controls.Add(script);
            }


        }

        private static void AttachTail(string path, bool stylesheet, Page page)
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Galsanex.Framework.jQuery.ScriptLoader));
            Version version = assembly.GetName().Version;
            string frameworkVersion = version.Major + "." + version.Minor.ToString("00") + "." + version.Revision.ToString("00");

            path = path.Replace("{Version}", frameworkVersion);

            if (stylesheet)
            {
                HtmlHead head = page.Header;
                HtmlGenericControl link = new HtmlGenericControl("link");
                link.Attributes.Add("href", path);
                link.Attributes.Add("type", "text/css");
                link.Attributes.Add("rel", "stylesheet");
                head.Controls.Add(link);
            }
            else
            {
                // We have to use the client script stuff because the ext stuff causes the output to 
                // come before the body tag so the control add fails.
                page.ClientScript.RegisterStartupScript(typeof(string), path, string.Format("<script src='{0}' type='text/javascript'></script>", path));
            }
        }

        /// <summary>
        /// Flattens the requested libraries into ordered head and tail path lists. Dependencies
        /// come before their dependents and libraries are not repeated. A library in the ignore
        /// list is skipped both as a request and as someone else's dependency.
        /// </summary>
        private static ScriptSetup CalculateScriptSetup(List<ScriptLibraries> require, List<ScriptLibraries> ignore)
        {
            bool isIE9OrLess = IsIE9OrLess;

            if (require == null) return null;

            var full_required = new List<ScriptLibraries>();

            // Get all requirements; they may have requirements of their own, which we need to get first
            foreach (var library in require)
            {
                if (ignore!=null && !ignore.Contains(library))
                {
                    var sub_required = GetFullRequired(library, 0);
                    if (sub_required!=null && sub_required.Count>0)
                    {
                        foreach(var req in sub_required)
                            if (!full_required.Contains(req))
                                full_required.Add(req);
                    }
                }
            }

            var output = new ScriptSetup();

            // now build the complete requirements set
            foreach (var requirement in full_required)
            {
                // A library pulled in only as a dependency of a requested one can still be in the
                // ignore list, so it is filtered again here.
                if (ignore.Contains(requirement)) continue; // ignore list is an exclusion

                var requirementKey = requirement;
                // Only the public jQuery framework has a legacy variant. Its dependencies were
                // already resolved under the modern key, and the IE entry requires the same
                // jQuery.
                if (requirementKey == ScriptLibraries.GalsanexJqueryFrameworkForPublic && isIE9OrLess) requirementKey = ScriptLibraries.GalsanexJqueryFrameworkForPublicIE;
                
                // Every key in full_required came from GetFullRequired, which only returns
                // libraries present in the dictionary, so this indexer finds the key.
                var requirementInfo = RequirementsDictionary.Requires[requirementKey];
                if (requirementInfo != null)
                {
                    if (requirementInfo.HeadPaths != null)
                        output.Head.AddRange(requirementInfo.HeadPaths);

                    if (requirementInfo.TailPaths != null)
                        output.Tail.AddRange(requirementInfo.TailPaths);
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the library preceded by everything it depends on, dependencies first. For
        /// example, GalsanexJqueryFrameworkForAdmin gives [jQuery, GalsanexJqueryFrameworkForAdmin].
        /// A library with no dictionary entry gives null, so it never reaches the lookup in
        /// CalculateScriptSetup.
        /// </summary>
        private static List<ScriptLibraries> GetFullRequired(ScriptLibraries library, int BailCounter)
        {
            const int MaxNestingTolerance = 10;

            // Each level of recursion adds one, so a dependency chain deeper than 10 levels
            // throws. A cycle such as A requiring B and B requiring A throws the same way instead
            // of recursing forever.
            BailCounter++; // remember this is a recursive method
            if (BailCounter > MaxNestingTolerance) throw new Exception("There is a circular requirement reference in the Requirements Tree; I hit the Bail Counter.");

            if (!RequirementsDictionary.Requires.ContainsKey(library)) return null;

            // start with dependencies and include parent last
            var stack = new List<ScriptLibraries>();

            var requirement = RequirementsDictionary.Requires.ContainsKey(library) ? RequirementsDictionary.Requires[library] : null;

            // Gather sub requirements (which implies recursion)

            if (requirement!=null)
            {
                // recursively build child root-first dependency tree
                if (requirement.Requires!=null && requirement.Requires.Count>0)
                {
                    foreach (var child_requirement in requirement.Requires)
                    {
                        var child_result = GetFullRequired(child_requirement, BailCounter);
                        if (child_result!=null && child_result.Count>0)
                        {
                            // Only the first occurrence of a shared dependency is kept, so it
                            // stays ahead of every library that needs it.
                            foreach(var child_item in child_result)
                                if (!stack.Contains(child_item))
                                    stack.Add(child_item);
                        }
                    }
                }
            }

            // add specified library after dependency tree              
            if (!stack.Contains(library))
                stack.Add(library);

            return stack;
        }

    }

}
