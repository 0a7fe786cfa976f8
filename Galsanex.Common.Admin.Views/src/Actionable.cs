/*
 * ActionableConfiguration describes an action a client can trigger and runs it on the server.
 * Perform checks the SecureWith permission, maps incoming parameters through ParameterMapping, and
 * invokes Method or ExitMethod with optional view rule adjustments. For the main method it also
 * runs post operations and default view values. The outcome is wrapped in a ResultConfiguration
 * carrying ResultsMapping and optional meta info. Exceptions become failure or validation results;
 * an AccessDenied found after unwrapping is rethrown instead. ViewStateLayout matches a view type
 * plus state and layout commands, treating null, empty or "*" entries as wildcards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace Galsanex.Common.Admin.Views
{
    public abstract class ActionableConfiguration // the most common type... performs a Command on a ViewName
    {
        public string PropertyName { get; set; } // translates to name when rendered.
        public abstract string ActionType { get; }

        /// <summary>
        /// Hook that runs only on the main Method path, after Method.Invoke and before default view
        /// values; the base version returns the result unchanged.
        /// </summary>
        internal virtual object PerformPostOperations(object mainresult, ParameterDictionary parameters)
        {
            return mainresult;
        }

        // Navigation - mostly it should be used to pass the Parameters to launch a Command.
        public System.Type ViewName { get; set; }
        public string Command { get; set; }

        /// <summary>
        /// ScriptIgnore keeps this and the other marked members out of
        /// System.Web.Script.Serialization output, so only the remaining settings reach the client.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public MethodConfiguration Method { get; set; }

        [System.Web.Script.Serialization.ScriptIgnore]
        public MethodConfiguration ExitMethod { get; set; }

        public LaunchConfiguration Launch { get; set; }
        public ConfirmationConfiguration Confirmation { get; set; }
        public LabelConfiguration Label { get; set; }
        public bool CausesDataChange { get; set; }
        public bool CanAcceptSelectAll { get; set; }
        public bool CanAcceptTwoRows { get; set; }
        public SelectionConfiguration Selection { get; set; }

        [System.Web.Script.Serialization.ScriptIgnore]
        public ViewSecurity SecureWith { get; set; }
        public SecurityBehaviorConfiguration SecurityBehavior { get; set; }

        public ParameterMap ParameterMapping { get; set; }
        public ParameterMap ResultsMapping { get; set; }
        public string TemplateColumnDisplay { get; set; }
        public List<string> ApplyParametersOnReturn { get; set; }
        public List<string> ApplyParametersToStoreOnReturn { get; set; }
        public List<string> IgnoreParameters { get; set; } // these params will be dropped from data result.
        public LocalBehaviorConfiguration UseLocalDataBehavior { get; set; }

        public string Mask { get; set; }

        public string GetViewNameFromPropertyName { get; set; }
        public string GetCommandFromPropertyName { get; set; }
        public ParameterMap GetViewNameParameterMap { get; set; }

        /// <summary>
        /// Derived from ExitMethod; the setter discards its value, so assigning true or false never
        /// changes what is read.
        /// </summary>
        public bool HasExitMethod { get { return ExitMethod != null; } set { } }


        public bool IsFileDownload { get; set; }
        [System.Web.Script.Serialization.ScriptIgnore]
        public string DownloadMimeType { get; set; }

        [System.Web.Script.Serialization.ScriptIgnore]
        public string DownloadFilename { get; set; }

        [System.Web.Script.Serialization.ScriptIgnore]
        public MethodConfiguration DownloadGetAdditionalParametersForTemplating { get; set; }

        [System.Web.Script.Serialization.ScriptIgnore]
        public virtual Func<ResultConfiguration, byte[]> GetDownloadData { get; set; }

        public bool UseCurrentStoreForDownloadViewAndCommand { get; set; }

        public bool SendModifiers { get; set; } // this passes the ctrl/shift keystate to the server.

        public bool UseDefaultViewValues { get; set; } // this allows Views to have pre-populated valus.
        public bool ApplyViewRules { get; set; }
        /// <summary>
        /// Derived from Method; assigning to it has no effect.
        /// </summary>
        public bool HasMethod { get { return Method != null; } set { } }

        /// <summary>
        /// Null means the permission check has not run yet; the first read of IsInsecure computes
        /// and caches it for the life of this instance, and the setter overrides the cached value.
        /// </summary>
        private bool? _isinsecure = null;
        public bool IsInsecure
        {
            get
            {
                if (_isinsecure == null)
                {
                    // With SecureWith set and the user lacking the permission, UserHasPermission
                    // returns false and IsInsecure becomes true; without SecureWith it is false.
                    if (SecureWith != null) _isinsecure = !PermissionHelper.UserHasPermission(SecureWith.PermissionableName, SecureWith.PermissionCode);
                    else _isinsecure = false;
                }
                return _isinsecure.Value;
            }
            set
            {
                _isinsecure = value;
            }
        }

        public bool DoNotConvertDatesForClientUtcOffset { get; set; }


        public ResultConfiguration Perform(ParameterDictionary parameters)
        {
            return Perform(parameters, false);
        }

        /// <summary>
        /// Same path as Perform: the main Method, post operations and default view values.
        /// </summary>
        public ResultConfiguration PerformMethod(ParameterDictionary parameters)
        {
            return Perform(parameters, false);
        }

        public ResultConfiguration PerformExitMethod(ParameterDictionary parameters)
        {
            return Perform(parameters, true);
        }

        /// <summary>
        /// Shared worker; exitmethod picks ExitMethod over Method and skips post operations and
        /// default values on that path.
        /// </summary>
        private ResultConfiguration Perform(ParameterDictionary parameters, bool exitmethod)
        {
            try
            {
                // The permission check comes before the Method null check, so a secured action
                // without a method still refuses an unauthorised user; the throw lands in the
                // catch below, which rethrows AccessDenied.
                if (SecureWith != null && !PermissionHelper.UserHasPermission(SecureWith.PermissionableName, SecureWith.PermissionCode))
                    throw new AccessDenied(SecureWith.PermissionableName, SecureWith.PermissionCode);

                // Without a method, the result is an empty success with Total 0; parameters are
                // not mapped and no ResultMap or MetaInfo is attached.
                if (Method == null) return new ResultConfiguration(null) { Failure = false, Total = 0 };
                // A null dictionary is replaced by an empty one without mapping; otherwise
                // ParameterMapping is applied before any method sees the values.
                if (parameters == null) parameters = new ParameterDictionary();
                else parameters = parameters.ApplyMap(ParameterMapping);

                object tor = null;
                Func<List<RulePath>, IValidates, List<RulePath>> ruleadjuster = null;
                // The adjuster is passed to Invoke only when ApplyViewRules is set; otherwise null
                // goes through.
                if (ApplyViewRules) ruleadjuster = this.ViewRulesAdjustments;

                if (exitmethod)
                {
                    tor = ExitMethod.Invoke(parameters, ruleadjuster);
                }
                else
                {
                    tor = Method.Invoke(parameters, ruleadjuster);
                    tor = PerformPostOperations(tor, parameters);
                    if (UseDefaultViewValues)
                    {
                        tor = ApplyDefaultViewValues(tor);
                    }
                }

                // this is optional and will be polled for on each ResultConfiguration.
                ParameterDictionary oth = null;
                // Meta info always comes from Method, even on the exit path, and receives the
                // already mapped parameters.
                if (HasMethod && Method.MetaInfoMethod != null)
                {
                    object meta = Method.MetaInfoMethod.Invoke(parameters);
                    // The base Exception thrown here is neither SystemException nor
                    // ApplicationException, so it is turned into a failure result without the
                    // error mail.
                    if (!(meta is ParameterDictionary)) throw new Exception("MethodConfiguration MetaInfoMethod MUST return a ParameterDictionary!");
                    oth = meta as ParameterDictionary;
                }

                // A method that answers its own ResultConfiguration (a download's Data: InvoiceView's DOWNLOADASPDF) is the result itself.
                var result = tor as ResultConfiguration ?? new ResultConfiguration(tor);
                result.ResultMap = ResultsMapping;
                result.MetaInfo = oth;
                return result;
            }
            catch (Exception x)
            {
                // msg keeps the raw exception text unless the mail block below replaces it with
                // the generic notice.
                var msg = x.Message;
                try
                {
                    // The mail is only attempted when the referrer exists and is not localhost. A
                    // missing referrer gives null, and null == false is false, so no mail is sent.
                    // When HttpContext.Current is null, the resulting exception is swallowed by
                    // the catch below.
                    if ((x is SystemException || x is ApplicationException) && System.Web.HttpContext.Current.Request?.UrlReferrer?.AbsoluteUri.Contains("localhost") == false)
                    {
                        if (x != null)
                        {
                            var target_site_serialized = Newtonsoft.Json.JsonConvert.SerializeObject(x.TargetSite);
                            var now = DateTime.Now;
                            var client = new System.Net.Mail.SmtpClient
                            {
                                Credentials = new System.Net.NetworkCredential
                                {
                                    UserName = "alerts@notify.example",
                                    Password = "SMTP_PASSWORD_PLACEHOLDER"
                                },
                                Host = "smtp-relay.sendinblue.com",
                                Port = 587,
                                EnableSsl = true
                            };

                            // "unknown" stays as the value when there is no HttpContext or a
                            // lookup throws. A lookup returning null replaces it with null
                            // instead.
                            var userhost = "unknown";
                            var user = "unknown";
                            var authority = "unknown";
                            var url = "unknown";
                            try
                            {
                                if (System.Web.HttpContext.Current != null)
                                {
                                    userhost = System.Web.HttpContext.Current.Request?.UserHostAddress;
                                    user = System.Web.HttpContext.Current.User?.Identity?.Name;
                                    authority = System.Web.HttpContext.Current.Request?.Url?.Authority;
                                    url = System.Web.HttpContext.Current.Request?.UrlReferrer?.AbsoluteUri;
                                }
                            }
                            catch { }

                            // An empty, null or "unknown" user name leaves the suffix out of the
                            // user-facing message.
                            var forUser = string.IsNullOrEmpty(user) || user == "unknown" ? "" : " for user: " + user;

                            // msg is assigned before the mail is built, so the generic notice
                            // reaches the result even if building or sending the mail later fails.
                            msg = string.Format(@"Ooops. Something unexpected happened! An email has been sent to support with further details.
                                        <br /><br />
                                        <span style='font-size: 0.9em; color: grey;'>Occurred At: {0}{1}</span>", now, forUser);

                            var error_email = new System.Net.Mail.MailAddress("exceptions@notify.example", "Site Exceptions");
                            var mail = new System.Net.Mail.MailMessage(error_email, error_email);

                            mail.Subject = string.Format("URGENT on {0}: {1} @ {2}", authority.Replace(".notify.example", ""), x.Message, now).Replace('\r', ' ').Replace('\n', ' ');
                            mail.Body = string.Format("<b>Timestamp:</b> {0}<br /><b>Site:</b> {1}<br /><b>Full Path:</b> {2}<br />IP:</b> {3}<br /><b>Username:</b> {4}<br /><br />", now, authority, url, userhost, user);
                            mail.Body += "<b>Message:</b><br />" + x.Message;
                            if (x.InnerException != null)
                            {
                                var inner_exception_serialized = Newtonsoft.Json.JsonConvert.SerializeObject(x.InnerException.TargetSite);
                                mail.Body += "<br /><br /><b>Inner Exception Message:</b><br /><span style='color: red; font-weight: bold;'>" + x.InnerException.Message + "</span><br /><br />";
                                // Each "at " in the stack trace starts a new HTML line prefixed
                                // with "@ ", and ":line" is highlighted in red.
                                mail.Body += "<b>Inner Exception Stack Trace:</b><code>" + x.InnerException.StackTrace?.Replace("at ", "<br />@ ")?.Replace(":line", " <span style='color: red; font-weight: bold;'>line:</span>") + "</code><br /><br />";
                                mail.Body += "<b>Inner Exception Target Site Serialized:</b><br /><code>" + inner_exception_serialized + "</code><hr /><br />";
                            }
                            mail.Body += "<b>Stack Trace:</b><code>" + x.StackTrace?.Replace("at ", "<br />@ ")?.Replace(":line", " <span style='color: red; font-weight: bold;'>line:</span>") + "</code><br /><br />";
                            mail.Body += "<b>Target Site Serialized:</b><br /><code>" + target_site_serialized + "</code>";
                            mail.IsBodyHtml = true;

                            client.Send(mail);
                        }
                    }
                }
                catch { }

                // Unwrapping happens after the mail, so the mail describes the exception as caught
                // while the checks below use the unwrapped one.
                x = x.GetActualException();

                // An access denial is the one case that propagates to the caller instead of
                // becoming a result.
                if (x is AccessDenied) throw x;

                // For example, two loader exceptions "A" and "B" become "Loader Exceptions:<br/>
                // A<br/>B<br/>" with the original as InnerException. msg is not updated, so
                // FailureMessage keeps the earlier text.
                if (x is System.Reflection.ReflectionTypeLoadException)
                {
                    System.Reflection.ReflectionTypeLoadException rtl = x as System.Reflection.ReflectionTypeLoadException;
                    var les = rtl.LoaderExceptions;
                    if (les.Length > 0)
                    {
                        string src_MSG = "";
                        foreach (var le in les) src_MSG += string.Format("{0}<br/>", le.Message);
                        x = new Exception("Loader Exceptions:<br/> " + src_MSG, x);
                    }
                }


                // validation exceptions are thrown by models when attempting to alter them - this is the converse of BrokenRulesException
                ValidationException vx = x as ValidationException;
                // A model's ValidationException is reported as a single invalid field, not as a
                // failure: Failure is left unset and the result carries only Validations.
                if (vx != null)
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;
                    results += ValidationResult.InvalidField(vx.PropertyCode, vx.Message);
                    return new ResultConfiguration(null) { Validations = results };
                }

                // The stack trace is HTML-encoded, then every backslash is doubled, e.g. "C:\src"
                // becomes "C:\\src"; the ?? turns a null trace into an empty string.
                return new ResultConfiguration(null) { Exception = x, Failure = true, FailureMessage = msg, StackTrace = (HttpUtility.HtmlEncode(x.StackTrace) ?? "").Replace(@"\", @"\\") };
            }
        }

        /// <summary>
        /// Collects the first DefaultViewValue attribute of each ViewName property by name. It then
        /// fills matching properties on the runtime type of the result, or of each element when the
        /// result is enumerable. The same object is returned, modified in place.
        /// </summary>
        private object ApplyDefaultViewValues(object applyto)
        {
            if (this.ViewName != null)
            {
                var defaultvalues = new Dictionary<string, object>();
                var properties = this.ViewName.GetProperties();
                foreach (var prop in properties)
                {
                    var dvatts = prop.GetCustomAttributes(typeof(DefaultViewValue), true);
                    if (dvatts != null && dvatts.Length > 0)
                    {
                        var dva = dvatts[0] as DefaultViewValue;
                        var value = dva.DefaultValue;
                        defaultvalues[prop.Name] = value;
                    }
                }

                var applier = new Func<object, object>((obj) =>
                {
                    // Null items, including null elements of a list, are passed through untouched.
                    if (obj == null) return obj;
                    var o_type = obj.GetType();
                    foreach (var k in defaultvalues.Keys)
                    {
                        var obj_prop = o_type.GetProperty(k);
                        if (obj_prop != null)
                        {
                            PropertyInfo prop = obj_prop;
                            var i = prop.GetValue(obj, null);
                            // Null or empty-string values take the default. A string default of
                            // "Now" on a DateTime or DateTime? property is replaced with
                            // DateTime.Now. A SetValue failure, such as a type mismatch, is
                            // ignored and leaves the value as it was.
                            if (i == null || i is string && String.IsNullOrEmpty(i as string))
                            {
                                try
                                {
                                    var defaultvalue = defaultvalues[k];
                                    var strdv = defaultvalue as string;
                                    if (!string.IsNullOrEmpty(strdv) && defaultvalue is string)
                                    {
                                        if (strdv == "Now" && (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))) defaultvalue = DateTime.Now;
                                    }
                                    prop.SetValue(obj, defaultvalue, null);
                                }
                                catch (Exception) { }
                            }
                            else if (i is bool)
                            {
                                // A true value is kept; only false is overwritten, and only when
                                // the default itself is a bool.
                                if (!(bool)i && defaultvalues[k] is bool)
                                {
                                    bool bval = (bool)defaultvalues[k];
                                    prop.SetValue(obj, bval, null);
                                }
                            }
                            else if (i is bool?)
                            {
                                bool? bval = (bool?)defaultvalues[k];
                                prop.SetValue(obj, bval, null);
                            }
                        }
                    }
                    return obj;
                });

                // Without any defaults on the view, the result is returned untouched.
                if (defaultvalues.Keys.Count > 0)
                {
                    if (applyto is System.Collections.IEnumerable)
                    {
                        foreach (var i in applyto as System.Collections.IEnumerable) applier(i);
                    }
                    else
                    {
                        applier(applyto);
                    }
                }
            }
            return applyto;
        }


        /// <summary>
        /// For every ViewName property marked DataFieldAttribute, each FieldConfigurationAttribute
        /// builds a RulePath for that property and the validated object. Non-null ones are appended
        /// to the passed list, which is modified and returned.
        /// </summary>
        private List<RulePath> ViewRulesAdjustments(List<RulePath> rules, IValidates appliesto)
        {
            if (this.ViewName != null)
            {
                var properties = this.ViewName.GetProperties();
                foreach (var prop in properties)
                {
                    if (prop.HasCustomAttribute(typeof(DataFieldAttribute)))
                    {
                        var fcatts = prop.GetCustomAttributes(typeof(Common.Lib.Application.FieldConfigurationAttribute), true);
                        if (fcatts != null)
                        {
                            foreach (var fcatt in fcatts)
                            {
                                var fconfigattribute = fcatt as Common.Lib.Application.FieldConfigurationAttribute;
                                RulePath arule = fconfigattribute.CreateRulePathFrom(prop.Name, appliesto);
                                if (arule != null) rules.Add(arule);
                            }
                        }
                    }
                }
            }
            return rules;
        }
    }


    /// <summary>
    /// Describes which view type and state/layout command pair a layout entry applies to.
    /// </summary>
    public class ViewStateLayout
    {
        public System.Type ViewName = null;
        public string StateCommand = null;
        public string LayoutCommand = null;

        public ViewStateLayout(System.Type ViewName, string StateCommand, string LayoutCommand)
        {
            this.ViewName = ViewName;
            this.StateCommand = StateCommand;
            this.LayoutCommand = LayoutCommand;
        }

        /// <summary>
        /// Leaves both commands null, so this form matches every state and layout command of the
        /// given view.
        /// </summary>
        public ViewStateLayout(System.Type ViewName)
        {
            this.ViewName = ViewName;
        }

        /// <summary>
        /// Each criterion is a wildcard when unset: a null ViewName matches any type, and a null,
        /// empty or "*" command matches any command. For example, (typeof(X), "*", "Edit") matches
        /// X with any state command but only the "Edit" layout command.
        /// </summary>
        public bool Matches(System.Type ViewName, string StateCommand, string LayoutCommand)
        {
            if (this.ViewName == null || this.ViewName == ViewName)
                if (String.IsNullOrEmpty(this.StateCommand) || this.StateCommand == "*" || this.StateCommand == StateCommand)
                    if (String.IsNullOrEmpty(this.LayoutCommand) || this.LayoutCommand == "*" || this.LayoutCommand == LayoutCommand)
                        return true;
            return false;
        }

        /// <summary>
        /// Type.GetType returns null for a name it cannot resolve, and a null type then matches
        /// only layouts whose ViewName is null.
        /// </summary>
        public bool Matches(string ViewName, string StateCommand, string LayoutCommand)
        {
            if (String.IsNullOrEmpty(ViewName)) throw new Exception("View name cannot be empty.");
            return Matches(System.Type.GetType(ViewName), StateCommand, LayoutCommand);
        }
    }
}
