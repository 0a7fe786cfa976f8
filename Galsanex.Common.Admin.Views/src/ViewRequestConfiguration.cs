/*
 * Turns a view request into JSON on the HTTP response. SerializeToResponse writes either one
 * view's JSON, or, for MultiViews, a ResultConfiguration holding one dictionary keyed by view
 * name. GetViewJSON produces each view's JSON by calling Get. Get resolves the View string to a
 * ViewConfiguration type by reflection and creates it, or reuses a cached instance when Parameters
 * is null, then runs its security test. GetViewJSON overwrites View with each name before calling
 * Get, so after a multi-view request View holds the last name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class ViewRequestConfiguration
    {
        /// <summary>
        /// Format for the JSON string cache key; for view X the key is "ViewConfiguration-X".
        /// </summary>
        const string _cache_key = "ViewConfiguration-{0}";
        private const string _VIEW_OBJECT_CACHE_KEY_PREFIX = "__VIEWOBJECT__";
        private const string _VIEW_JSON_CACHE_KEY_PREFIX = "__VIEWJSON__";
        
        public string View { get; set; }
        public Lib.ParameterDictionary Parameters { get; set; }
        public string[] MultiViews { get; set; }


        /// <summary>
        /// View takes precedence over MultiViews; when neither is set, nothing is written.
        /// </summary>
        public void SerializeToResponse(HttpContext context)
        {
            
            Lib.ValidateParameter.EnsureObjectIsNotNull<ViewRequestConfiguration>(context,"context","SerializeToResponse", true);

            var response = context.Response;

            if (!string.IsNullOrEmpty(View))
            {
                string staticJSON = GetViewJSON(View,context);
               
                response.Write(staticJSON);
            }
            else if (MultiViews != null)
            {
                Lib.ParameterDictionary returnpairs = new Lib.ParameterDictionary();

                foreach (var view in MultiViews)
                {
                    string staticJSON = GetViewJSON(view, context);

                    // Views whose JSON is null or empty are left out of the dictionary.
                    if (!string.IsNullOrEmpty(staticJSON))
                        ((Dictionary<string, object>)returnpairs)[view] = staticJSON;
                }

                ResultConfiguration config = new ResultConfiguration(new List<Lib.ParameterDictionary>() { returnpairs });

                config.WriteJson(response.Output);
               
            }
        }

        /// <summary>
        /// Always builds fresh JSON through Get and ToJson. The string is then cached for 15
        /// minutes absolute unless the view type carries DoNotCacheView. Cache.Add keeps an
        /// existing entry for the key rather than replacing it.
        /// </summary>
        string GetViewJSON(string viewname, HttpContext context)
        {
            string returnval = "";

            var cache = context.Cache;
            var key = string.Format(_cache_key, viewname);

            // Get reads View, so the name must be stored there first; this leaves View changed for
            // the caller.
            View = viewname;
            ViewConfiguration position = Get(context);

            returnval = position.ToJson();

            if(!position.GetType().HasCustomAttribute(typeof(DoNotCacheView)))
                cache.Add(key, returnval, null, DateTime.Now.AddMinutes(15), TimeSpan.FromMinutes(0), CacheItemPriority.Normal, null);

            return returnval;
        }

        public ViewConfiguration Get(HttpContext context)
        {
            if (string.IsNullOrEmpty(View) && MultiViews == null)
                throw new Exception("Please provide a view or multiview to ViewRequestConfiguration.  Neither was found.");

            
            // Outside a request HttpContext.Current can also be null; then both cache lookup and
            // cache storage are skipped.
            if(context == null)
                context = HttpContext.Current;


            ViewConfiguration layout = null;

            // check to see if this layout is cached already
            var cachekey = MakeKeyForObjectCaching();

            
            // The cache is read only when Parameters is null, so a request with parameters always
            // gets a newly built view.
            if (context != null && Parameters == null)
            {
                var cached = context.Cache[cachekey];

                if (cached != null)
                {
                    // IsSubclassOf is strict, so an entry whose type is not derived from
                    // ViewConfiguration is ignored and a new view is built.
                    if (cached.GetType().IsSubclassOf(typeof(ViewConfiguration)))
                    {
                        layout = cached as ViewConfiguration;
                    }
                }
            }
                



            if (layout == null)
            {
                // View must be a type name Type.GetType can resolve, such as an assembly-qualified
                // name for types outside the calling assembly and mscorlib.
                var type_look = Type.GetType(View);

                if (type_look == null)
                    throw new Exception("The view " + View + " could not be found.");

                if (!typeof(ViewConfiguration).IsAssignableFrom(type_look))
                    throw new Exception("The view " + View + " does not extend ViewConfiguration and therefore cannot be used as a view.");

                // Needs a public parameterless constructor on the view type; otherwise
                // Activator.CreateInstance throws.
                var type_object = Activator.CreateInstance(type_look, null);

                layout = type_object as ViewConfiguration;

                if (layout == null)
                    throw new Exception("The view " + View + " does not extend ViewConfiguration and therefore cannot be used as a view.");

                // Parameters are attached on construction; only views built without parameters
                // are cached, so a cached instance carries no request's parameters.
                layout.ConstructionParameters = Parameters;

                if (context != null && Parameters == null)
                {
                    // The cached instance is shared by every parameterless request for the same
                    // view name for up to 2 minutes.
                    context.Cache.Add(cachekey, layout, null, DateTime.Now.AddMinutes(2), TimeSpan.Zero, CacheItemPriority.Normal, null);
                }
            }


            // Runs for cached and newly built views alike, so security is tested on every call.
            layout.TestSecurity();

            return layout;

        }


        /// <summary>
        /// For view X the key is "__VIEWOBJECT__X".
        /// </summary>
        private string MakeKeyForObjectCaching()
        {
            return string.Format("{0}{1}", _VIEW_OBJECT_CACHE_KEY_PREFIX, View);
        }


        /// <summary>
        /// For view X the key is "__VIEWJSON__X".
        /// </summary>
        private string MakeKeyForJSONCaching()
        {
            return string.Format("{0}{1}", _VIEW_JSON_CACHE_KEY_PREFIX, View);
        }
    }
}
