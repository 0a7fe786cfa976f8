/*
 * Resolves a named view and one of its actions from a request, prepares the parameter dictionary,
 * runs the action and writes the result to the HTTP response. The response is JSON, a CSV or
 * report export, or a file download. Parameters arrive directly, come from a redeemed ticket, or
 * start empty. They then pick up uploaded files, layout query modifiers and time zone adjustments,
 * and for public views are scrubbed of markup characters, before the action sees them.
 * InvokeTransactionally runs a shorter version of the same preparation and returns the result
 * instead of writing it. AdjustSearches and CheckForDateSearch rewrite a query modifier's search
 * terms, and both entry methods change this instance's own properties, notably Parameters and
 * ClientUtcOffset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Explain;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Holds one action request: which view and action to run, its arguments and modifiers, and
    /// flags that choose how the result is produced and sent back.
    /// </summary>
    public class ActionRequestConfiguration
    {
        #region Member Variables

        public string View { get; set; }
        public string Command { get; set; }
        public string LayoutCommand { get; set; }
        /// <summary>
        /// Arguments handed to the action. When null on entry, WriteResultToResponse fills it from
        /// the ticket or creates an empty dictionary, and later steps (time zone conversion,
        /// scrubbing) may replace the instance.
        /// </summary>
        public ParameterDictionary Parameters { get; set; }
        /// <summary>
        /// Raw client paging, sort and search settings; AddQueryModifierToParameters turns them
        /// into a QueryModifier stored inside Parameters.
        /// </summary>
        public QueryModifierConfiguration Modifiers { get; set; }
        /// <summary>
        /// When true, the action's PerformExitMethod runs instead of PerformMethod.
        /// </summary>
        public bool ExitMethodOnly { get; set; }
        public string TransactionId { get; set; }
        public String RecordID { get; set; }
        public String ParentID { get; set; }
        /// <summary>
        /// When true, the result is sent as a downloadable text file instead of JSON.
        /// </summary>
        public bool Export { get; set; }
        /// <summary>
        /// If null, it is read from the "ClientUtcOffset" parameter; when set, it is converted with
        /// MakeTimeSpanFromUtcTime and stored on the result.
        /// </summary>
        public int? ClientUtcOffset { get; set; }
        /// <summary>
        /// Consulted only when Parameters is null; it must parse as a Guid, or the Guid constructor
        /// throws.
        /// </summary>
        public string TicketID { get; set; }
        public bool? ExplainMode { get; set; }
        /// <summary>
        /// Uploaded files, copied into Parameters under their form keys before the action runs.
        /// </summary>
        public HttpFileCollection Files { get; set; }
        public string OriginCode { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Main request path: view and action lookup with a security test, then parameter assembly,
        /// activity logging and execution. Finally one of three outputs is chosen: a file download
        /// for IsFileDownload actions, a CSV/report export when Export is set, or JSON otherwise.
        /// </summary>
        public void WriteResultToResponse(HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<ActionRequestConfiguration>(context, "context", "WriteResultToResponse", true);
            ViewRequestConfiguration req = new ViewRequestConfiguration() { View = this.View };
            ViewConfiguration view = req.Get(context);
            if (view == null)
                throw new Exception("An unknown view was specified when constructing an action request: " + this.View);
            // The security test runs before the action lookup and before any parameter handling,
            // so a denied user never reaches ticket redemption or the action.
            view.TestSecurity();
            ActionableConfiguration command = view.GetActionable(this.Command);
            if (command == null)
                throw new Exception("The action specified (" + this.Command + ") does not exist for this view (" + this.View + ")");

            // Explain mode starts before the action runs, so explanations raised during it can be
            // collected afterwards into result.List.
            if (this.ExplainMode == true)
                Galsanex.Common.Lib.Explain.ExplanationBase.BeginExplainMode(context);


            if (this.Parameters == null)
            {
                // A ticket stands in for posted parameters: its "action" entry is JSON applied
                // onto this object, and its optional "modifiers" entry becomes a QueryModifier.
                if (!string.IsNullOrEmpty(this.TicketID))
                {
                    FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();
                    Guid ticketId = new Guid(this.TicketID);
                    // A null response means the ticket could not be redeemed, which fails the
                    // whole request with "The ticket is no longer valid."
                    var resp = Galsanex.Common.Lib.Tickets.TicketOffice.Redeem(ticketId, true, true);
                    if (resp != null)
                    {
                        var action = new ParameterDictionary(serializer.Deserialize<Dictionary<string, object>>(resp["action"] as string));
                        // ApplyDictionary may set any property of this request, including
                        // Parameters itself, which is why Parameters is checked for null again
                        // right after.
                        this.ApplyDictionary(action);
                        if (this.Parameters == null)
                            this.Parameters = new ParameterDictionary();
                        if (resp.ContainsKey("modifiers"))
                        {
                            var mods = new ParameterDictionary(serializer.Deserialize<Dictionary<string, object>>(resp["modifiers"] as string));
                            var modifier = new QueryModifier();
                            modifier.ApplyDictionary(mods);
                            this.Parameters.AddQueryModifiers(modifier);
                        }
                    }
                    else
                        throw new Exception("The ticket is no longer valid.");
                }
                else
                    this.Parameters = new ParameterDictionary();
            }

            if (Files != null && Files.Count > 0)
            {
                var viewType = view.GetType();
                var DataFields = view.GetDataFields();

                foreach (var key in Files.Keys)
                {
                    // Looks for a property on the concrete view type whose name matches the form
                    // key, to decide how the upload is passed on.
                    var prop = viewType.GetProperty(key as string);

                    var file = Files[key as string];
                    // Zero-length uploads are skipped. A file goes in raw only when the view
                    // declares an HttpPostedFile property of that name; otherwise it is converted
                    // through GetFileData.
                    if (file.ContentLength > 0)
                        if (prop != null && prop.PropertyType == typeof(HttpPostedFile))
                            this.Parameters[key as string] = file;
                        else
                        {
                            this.Parameters[key as string] = Galsanex.Common.Lib.Helpers.WebHelper.GetFileData(file);
                        }
                }
            }

            LayoutConfiguration layout = null;
            // Download actions get no layout, so the query modifier, user-aware and report-mode
            // steps below do not apply to them.
            if (!command.IsFileDownload)
            {
                if (!string.IsNullOrEmpty(this.LayoutCommand))
                    layout = view.GetLayout(this.LayoutCommand);
                
                // With no LayoutCommand, or an unknown one, the layout falls back to the view's
                // default for this action.
                if (layout == null)
                    layout = view.GetDefaultStateLayout(this.Command);

                this.AddQueryModifierToParameters(view, layout);
            }

            if (this.ClientUtcOffset == null)
            {
                this.ClientUtcOffset = this.Parameters.GetValueOr<int?>("ClientUtcOffset", null);
            }

            if (layout != null && layout.IsUserAware == true)
            {
                // The modifier is removed and re-added so Parameters keeps a single modifier
                // entry, now flagged UserAware, even when none existed before.
                QueryModifier modifier = this.Parameters.GetQueryModifiers() ?? new QueryModifier();
                modifier.UserAware = true;
                this.Parameters.RemoveQueryModifiers();
                this.Parameters.AddQueryModifiers(modifier);
            }


            if (view != null)
            {
                // When a client time zone is configured, ManagedDate.ApplyTo adjusts the
                // parameters against the view's type and the returned dictionary replaces
                // Parameters.
                var tz = Galsanex.Common.Lib.ClientSettings.TimeZone;
                if (tz != null)
                    this.Parameters = Galsanex.Common.Lib.Application.ManagedDate.ApplyTo(view.GetType(), this.Parameters, tz) as ParameterDictionary;
            }

            // Public views get every string value stripped of markup and script characters, except
            // credential fields; see ScrubDictionary.
            if (view.IsPublic)
                this.Parameters = new ParameterDictionary(this.ScrubDictionary(this.Parameters));

            var request = HttpContext.Current != null ? HttpContext.Current.Request : null;
            if (request != null)
            {
                // Activity logging calls a static Add method on a type found by name. Any failure
                // here is swallowed, including a missing type, a missing referrer or a null user
                // agent, so logging never stops the action.
                try
                {

                    var action = this.Command;
                    var tUserAction = Type.GetType("Galsanex.Platform.Application.Data.tw_UserAction, Galsanex.Platform.Application");
                    var mi = tUserAction.GetMethod("Add", BindingFlags.Static | BindingFlags.Public);
                    var pName = PermissionHelper.ActualCurrentUserName;
                    var pId = PermissionHelper.ActualCurrentUserID;
                    var thost = request.UrlReferrer.Host;
                    var turl = request.UrlReferrer.PathAndQuery;
                    var tmode = "live";
                    // The mode comes from the referrer host: "localhost" gives localhost, a host
                    // beginning with "testing-" gives testing, and anything else gives live.
                    if (thost == "localhost")
                    {
                        tmode = "localhost";
                    }
                    else
                        if (thost.StartsWith("testing-"))
                        {
                            tmode = "testing";
                        }

                    var useragent = request.UserAgent;
                    // The first matching token wins, checked in the order Chrome, Firefox, Edge,
                    // MSIE, then Other.
                    var browser = useragent.Contains("Chrome") ? "Chrome" : useragent.Contains("Firefox") ? "Firefox" : useragent.Contains("Edge") ? "Edge" : useragent.Contains("MSIE") ? "IE" : "Other";
                    var remote = request.UserHostAddress;
                    var viewType = view.GetType();
                    var viewname = viewType.Namespace + "." + viewType.Name;
                    var paraStr = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(Parameters);
                    // The argument order must match the Add signature exactly, because Invoke
                    // binds by position.
                    mi.Invoke(null, new object[] { DateTime.Now, pId, pName, thost, turl, tmode, useragent, browser, remote, action, viewname, paraStr });
                }
                catch (Exception)
                {
                }
            }


            ResultConfiguration result = null;
            if (ExitMethodOnly)
            {
                result = command.PerformExitMethod(this.Parameters);
            }
            else
            {
                result = command.PerformMethod(this.Parameters);
            }
            if (ClientUtcOffset != null)
            {
                TimeSpan offset = DateTimeHelper.MakeTimeSpanFromUtcTime((int)ClientUtcOffset);
                result.UtcOffset = offset;
            }
            if (this.ExplainMode == true)
            {
                // In explain mode the result's list is replaced by a single object carrying the
                // collected explanations, so the action's own rows are not returned.
                result.List = new List<object>()
                {
                    new { Explanations = Galsanex.Common.Lib.Explain.ExplanationBase.RetrieveExplanations() }
                };
            }
            if(command.IsFileDownload && command.GetDownloadData != null)
            {
                if (command.GetDownloadData == null)
                    throw new Exception("The action is marked as IsFileDownload but GetDownloadData is null!");
                
                // GetDownloadData turns the result into raw bytes; null means nothing to send,
                // handled in the else branch.
                var data = command.GetDownloadData(result);
                if (data != null)
                {
                    string filename = command.DownloadFilename;

                    ParameterDictionary templatingParams = new ParameterDictionary();
                    // Templating values start as a copy of the request parameters, so a filename
                    // pattern can use any posted value, plus whatever the templating method adds.
                    templatingParams.ApplyDictionary(this.Parameters);
                    var templatingMethod = command.DownloadGetAdditionalParametersForTemplating;
                    if (templatingMethod != null)
                    {
                        // The templating method reads the result's Data as its method answered it (InvoiceView's DOWNLOADASPDF).
                        this.Parameters["Data"] = result.Data;
                        // The method receives Parameters with Data included, but its return values
                        // are merged only into the templating copy.
                        var res = templatingMethod.Invoke(this.Parameters) as ParameterDictionary;
                        if (res != null)
                            templatingParams.ApplyDictionary(res);
                    }

                    // After templating, spaces become underscores and commas and double quotes are
                    // removed. For example, a filename that resolves to "Smith, J.pdf" becomes
                    // "Smith_J.pdf".
                    filename = (Galsanex.Common.Lib.Helpers.TextHelper.PerformSimpleTemplating(filename, templatingParams)?? "").Replace(" ", "_").Replace(",", "").Replace("\"", "");

                    // With ZipPDFs set, a ".pdf" name is changed to ".zip", and the MIME type
                    // below is derived from that final name.
                    if (templatingParams.GetValueOr<bool>("ZipPDFs", false))
                        filename = filename.Replace(".pdf", ".zip");

                    command.DownloadMimeType = Galsanex.Common.Lib.Net.MimeTypes.DeriveFromFilename(filename);

                    // Text MIME types are decoded as UTF-8 and sent as text with that encoding;
                    // everything else is sent as raw bytes.
                    if (Galsanex.Common.Lib.Net.MimeTypes.IsTextType(command.DownloadMimeType))
                    {
                        string text = new System.Text.UTF8Encoding().GetString(data);
                        Galsanex.Common.Lib.Helpers.WebHelper.SendAsFile(HttpContext.Current, command.DownloadMimeType, System.Text.Encoding.UTF8, filename, text);
                    }
                    else
                        Galsanex.Common.Lib.Helpers.WebHelper.SendAsFile(HttpContext.Current, command.DownloadMimeType, filename, data);

                    // Returning here skips the JSON and export output below, since the response
                    // body is already the file.
                    return;

                }
                else
                {
                    // With no data, the browser gets a small HTML page that shows an alert, with
                    // the action's failure message when there is one.
                    string message = "The file was empty and cannot be downloaded!";
                    if (result.Failure && !string.IsNullOrEmpty(result.FailureMessage))
                    {
                        message = string.Format("An error occurred while trying to download the file:  {0}", result.FailureMessage);
                    }
                    // Single quotes become double quotes so the message cannot end the
                    // single-quoted JavaScript string in the alert.
                    message = message.Replace("'", "\"");
                    System.Web.HttpContext.Current.Response.Write(string.Format("<html><body><script>alert('{0}');</script></body></html>", message));
                    // Response.End stops the request, so the JSON writing below is not reached for
                    // a failed download.
                    System.Web.HttpContext.Current.Response.End();
                }
                
            }

            result.SetParentAndAdditionalForValidations(this.ParentID, this.RecordID);
            // Report-mode layouts echo the final parameters back in the result; UsedParameters is
            // always set.
            if (layout != null && layout.ReportMode)
                result.Parameters = this.Parameters;
            result.UsedParameters = this.Parameters;
            if (!this.Export)
            {
                // Tree-node lists are written with plain WriteJson; every other result goes
                // through WriteSecureJson with the view and layout.
                if (result.List as List<TreeNode> != null)
                {
                    result.WriteJson(context.Response.Output);
                } else
                    result.WriteSecureJson(context.Response.Output, view, layout, true);
            }
            else
            {
                FrameworkJavascriptSerializer ser = new FrameworkJavascriptSerializer();
                var d = result.List as List<Dictionary<string, object>>;
                string allText = null;
                // A list of dictionaries is exported as CSV; any other result is serialized with
                // SerializeForReport.
                if (d != null)
                {
                    allText = d.ExportToCSV();
                }
                else
                {
                    allText = ser.SerializeForReport(result);
                }
                var filename = command.DownloadFilename;

                ParameterDictionary templatingParams = new ParameterDictionary();
                templatingParams.ApplyDictionary(this.Parameters);
                var templatingMethod = command.DownloadGetAdditionalParametersForTemplating;
                if (templatingMethod != null)
                {
                    var res = templatingMethod.Invoke(this.Parameters) as ParameterDictionary;
                    if (res != null)
                        templatingParams.ApplyDictionary(res);
                }

                filename = (Galsanex.Common.Lib.Helpers.TextHelper.PerformSimpleTemplating(filename, templatingParams)?? "").Replace(" ", "_");

                // When no filename pattern exists or it resolves to empty, "Export.csv" is used.
                if (string.IsNullOrEmpty(filename))
                    filename = "Export.csv";
                Galsanex.Common.Lib.Helpers.WebHelper.SendAsFile(context, command.DownloadMimeType, Encoding.UTF8, filename, allText);
            }
        }

        /// <summary>
        /// Shorter path used per item of a batch: same view, action and security checks, but no
        /// ticket, files, explain mode, time zone, logging or output. It always uses the default
        /// state layout and calls Perform, returning the result to the caller.
        /// </summary>
        public ResultConfiguration InvokeTransactionally(HttpContext context)
        {
            ViewRequestConfiguration req = new ViewRequestConfiguration() { View = this.View };
            ViewConfiguration view = req.Get(context);
            if (view == null)
                throw new Exception("An unknown view was specified when constructing an action request: " + this.View);
            view.TestSecurity();
            ActionableConfiguration command = view.GetActionable(this.Command);
            if (command == null)
                throw new Exception("The action specified (" + this.Command + ") does not exist for this view (" + this.View + ")");

            if (this.Parameters == null)
                this.Parameters = new ParameterDictionary();

            LayoutConfiguration layout = view.GetDefaultStateLayout(this.Command);

            this.AddQueryModifierToParameters(view, layout);

            if (view.IsPublic)
                this.Parameters = new ParameterDictionary(this.ScrubDictionary(this.Parameters));
            var result = command.Perform(this.Parameters);
            result.SetParentAndAdditionalForValidations(this.ParentID, this.RecordID);
            return result;
        }

        /// <summary>
        /// Converts Modifiers into a QueryModifier, maps sort names through the layout's
        /// QueryModifierMap, rebuilds searches and stores the modifier in Parameters. Nothing
        /// happens when Modifiers is null or yields no modifier.
        /// </summary>
        public void AddQueryModifierToParameters(ViewConfiguration view, LayoutConfiguration layout)
        {
            if (this.Modifiers != null)
            {
                QueryModifier modifier = this.Modifiers.GetModifierTokenFrom();
                if (modifier != null)
                {
                    if (layout != null)
                    {
                        var hashmap = layout.QueryModifierMap;
                        if (hashmap != null)
                            modifier.ApplyParameterMapToSorts(hashmap);
                    }
                    modifier = AdjustSearches(this.Modifiers, modifier, view, layout);
                    if (this.Parameters == null)
                        this.Parameters = new ParameterDictionary();
                    this.Parameters.AddQueryModifiers(modifier);
                }
            }
        }

        /// <summary>
        /// Returns a new dictionary, or null for null input, with strings scrubbed. Nested
        /// dictionaries are handled recursively, and other enumerables are rebuilt item by item.
        /// Values that are neither strings nor enumerables are copied unchanged.
        /// </summary>
        private Dictionary<string, object> ScrubDictionary(Dictionary<string, object> dict)
        {
            Dictionary<string, object> d = null;
            if (dict != null)
            {
                d = new Dictionary<string, object>();
                foreach (var key in dict.Keys)
                {
                    object val = dict[key];
                    if (val is string)
                    {
                        // Credential fields keep their characters so that passwords containing
                        // quotes, ampersands and similar characters still match.
                        if (key != "Username" && key != "UserName" && key != "Password" && key != "Password2" && key != "NewPassword1" && key != "NewPassword2" && key != "OldPassword")
                            val = ScrubString(val as string);
                    } else
                        if (val is System.Collections.IEnumerable)
                        {
                            if (val is Dictionary<string, object>)
                            {
                                var dd = val as Dictionary<string, object>;
                                val = this.ScrubDictionary(dd);
                            } else
                            {
                                List<object> newVal = new List<object>();
                                foreach (var item in val as System.Collections.IEnumerable)
                                {
                                    if (item == null)
                                        newVal.Add(null);
                                    else if (item is string)
                                        newVal.Add(ScrubString(item as string));
                                    else
                                    {
                                        // Primitive items are kept as they are; any other object
                                        // is turned into a dictionary with AsDictionary and
                                        // scrubbed recursively, so it reaches the action as a
                                        // dictionary.
                                        Type t = item.GetType();
                                        if (t.IsPrimitive)
                                        {
                                            newVal.Add(item);
                                        } else
                                        {
                                            newVal.Add(this.ScrubDictionary(item.AsDictionary()));
                                        }
                                    }
                                }
                                // Mono's JavaScriptSerializer gives a JSON array as an ArrayList where .NET's gives
                                // object[]; either stays an array, which CoerceData turns into a List<T>.
                                if (val is Array || val is System.Collections.ArrayList)
                                    val = newVal.ToArray();
                                else
                                    val = newVal;
                            }
                        }
                    d[key] = val;
                }
            }
            return d;
        }

        private string ScrubString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // Removes < > " ' % ; ( ) and &. For example, "a<b>(c)" becomes "abc".
            return System.Text.RegularExpressions.Regex.Replace(value, @"\<|\>|\""|\'|\%|\;|\(|\)|\&", "");
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// Rebuilds modifier.Searches from the raw Modifiers.Search entries; nothing changes when
        /// the modifier has no Searches. The key "ALL" expands into one term per searchable field,
        /// and any other key becomes a single term on that property name.
        /// </summary>
        public static Galsanex.Common.Lib.QueryModifier AdjustSearches(QueryModifierConfiguration Modifiers, Galsanex.Common.Lib.QueryModifier modifier, ViewConfiguration view, LayoutConfiguration layout)
        {
            if (modifier.Searches != null)
            {
                var map = layout == null ? null : layout.QueryModifierMap;
                var searches = new List<Galsanex.Common.Lib.Linq.SearchTerm>();
                foreach (string key in Modifiers.Search.Keys)
                {
                    // Non-string or null values become an empty term, and surrounding whitespace
                    // is trimmed before the date check.
                    string term = ((Modifiers.Search[key] as string) ?? "").Trim();
                    term = CheckForDateSearch(term);
                    if (key == "ALL")
                    {
                        // Adds one term per property, renamed through the layout's
                        // QueryModifierMap when present. For example, with the map Name to
                        // FullName and override fields Name and City, the terms are FullName and
                        // City.
                        var func = new Action<string>((PropertyName) =>
                        {
                            string propName = PropertyName;
                            if (map != null && map.ContainsKey(PropertyName))
                                propName = map[PropertyName];
                            searches.Add(new Galsanex.Common.Lib.Linq.SearchTerm() { PropertyName = propName, Value = term });
                        });
                        bool worked = false;
                        // Override search fields take precedence. Otherwise a field qualifies if
                        // it carries a SearchableField or Searchable attribute and, when there is
                        // a layout, also appears in its DataFields.
                        var searchFields = layout == null ? null : layout.OverrideSearchFields;
                        if (searchFields != null)
                        {
                            worked = true;
                            foreach (string PropertyName in searchFields)
                                func.Invoke(PropertyName);
                        }
                        else
                        {
                            var fields = view.GetDataFields();
                            foreach (var field in fields.Values)
                            {
                                if (field.Attributes != null)
                                {
                                    if (field.Attributes.ContainsKey("SearchableField") || field.Attributes.ContainsKey("Searchable"))
                                    {
                                        foreach (string propertyName in layout == null ? (new List<string>() { field.PropertyName }) : (layout.DataFields ?? new List<string>()))
                                        {
                                            if (propertyName == field.PropertyName)
                                            {
                                                func.Invoke(propertyName);
                                                worked = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // An "ALL" search that matches no field fails the request instead of
                        // silently returning everything.
                        if (!worked)
                            throw new Exception("No fields marked as searchable.  The search was not completed.");
                    }
                    else
                    {
                        // Explicit keys are used as property names directly, without the layout
                        // map.
                        searches.Add(new Galsanex.Common.Lib.Linq.SearchTerm() { PropertyName = key, Value = term });
                    }
                }
                modifier.Searches = searches;
            }
            return modifier;
        }


        /// <summary>
        /// A term of exactly three slash-separated numbers is read as month/day/year and rewritten
        /// with ToProperString; anything else is returned unchanged. Input with a month above 12,
        /// an impossible day, or a part outside the short range throws inside the try, and the
        /// original term is returned.
        /// </summary>
        public static string CheckForDateSearch(string SearchTerm)
        {
            if (!string.IsNullOrEmpty(SearchTerm))
            {
                String[] str = SearchTerm.Split(new String[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                if (str.Length == 3)
                {
                    try
                    {
                        short month = Convert.ToInt16(str[0]);
                        short day = Convert.ToInt16(str[1]);
                        short year = Convert.ToInt16(str[2]);

                        DateTime dt = new DateTime(year, month, day);
                        return dt.ToProperString();
                    }
                    catch
                    {

                    }
                }
            }
            return SearchTerm;
        }

        #endregion


    }
}
