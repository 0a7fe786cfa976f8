/*
 * Describes one action a view can offer: what it operates on, and what happens after it succeeds
 * (change command or view, redirect, refresh sub-views, set focus, close). It also covers
 * dirty-state handling, batch navigation and link or anchor templates. Most settings are plain
 * properties. Two static factories build actions that only set Refresh or Close. The WithLabel
 * methods set the inherited Label and return the same instance for chaining. PerformPostOperations
 * decides, after the main operation, whether the inherited ExitMethod runs and whose result is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Command, Label and ExitMethod are inherited from ActionableConfiguration; this class adds
    /// the action settings and reports its ActionType as "action".
    /// </summary>
    public class ActionConfiguration : ActionableConfiguration
    {
        public List<Type> OperatingOnTypes { get; set; }
        public ParameterMap OperatingOnMap { get; set; }

        public string RefreshKeyPropertyName { get; set; }

        public string DataGroupPropertyNameOnSuccess { get; set; }

        public DirtyConfiguration Dirty { get; set; }

        public string SuccessMessage { get; set; }

        public bool ResetDirty { get; set; }

        public string IncludeQueryStringAsPropertyName { get; set; }

        public List<string> DataFields { get; set; }

        public bool Cancel { get; set; }

        public bool HideWhenNotTransactional { get; set; }

        public bool HideWhenTransactional { get; set; }

        public bool Close { get; set; }

        public string OnSuccessChangeToCommand { get; set; }

        /// <summary>The layout an action such as DONE hands on to (DONEFORM).</summary>
        public string LayoutCommand { get; set; }

        public string OnSuccessChangeToViewName { get; set; }

        public string OnSuccessRedirectToUrlPropertyName { get; set; }

        public bool Refresh { get; set; }

        public string UrlTemplate { get; set; }

        public bool QuickPrint { get; set; }

        public List<string> RefreshSubViewPropertyNames { get; set; }

        public ParameterDictionary SendParametersOnRefresh { get; set; }

        public bool RevertClickTemplate { get; set; }

        public List<string> ForceToList { get; set; }
        
        public enum BatchTriggerEnum
        {
            None,
            Previous,
            Next,
            First,
            Last
        }

        /// <summary>
        /// Defaults to None, the enum's first and therefore zero value, unless set.
        /// </summary>
        public BatchTriggerEnum BatchTriggerType { get; set; }

        public bool HideWhenNoBatch { get; set; }

        public bool SendBulkTogether { get; set; }

        public bool PollDuring { get; set; }

        public bool IncludeSelectionDataOnRefresh { get; set; }

        public string SetFocusToOnSuccess { get; set; }

        public string LinkUrlTemplate { get; set; }

        public List<string> IgnoreParametersOnSuccessChange { get; set; }

        public List<string> RestrictParameters { get; set; }

        public bool ForceToAnchor { get; set; }

        public string AnchorTemplate { get; set; }

        public ActionConfiguration() { }

        /// <summary>
        /// Stores the command in the inherited Command property; every other setting keeps its
        /// default.
        /// </summary>
        public ActionConfiguration(string command)
        {
            this.Command = command;
        }

        /// <summary>
        /// Refreshes the grid; no command runs on the server.
        /// </summary>
        public static ActionConfiguration RefreshGrid()
        {
            return new ActionConfiguration { Refresh = true };
        }

        /// <summary>
        /// Closes the page; no command runs on the server.
        /// </summary>
        public static ActionConfiguration ClosePage()
        {
            return new ActionConfiguration { Close = true };
        }

        public override string ActionType
        {
            get
            {
                return "action";
            }
        }

       

        /// <summary>
        /// With no ExitMethod the main result is returned unchanged. A single ValidationResult
        /// counts as success only when WasSuccessful is true. A ValidationResultCollection counts
        /// as success. Any other result, including null, counts as failure. On success ExitMethod
        /// is invoked with the same parameters and its result replaces the main one; otherwise the
        /// main result is returned.
        /// </summary>
        internal override object PerformPostOperations(object mainresult, ParameterDictionary parameters)
        {
            if (ExitMethod != null)
            {
                bool ok = false;

                

                ValidationResult result = mainresult as ValidationResult;

                if (result != null)
                    ok = result.WasSuccessful;
                else
                {
                    ValidationResultCollection multi = mainresult as ValidationResultCollection;

                    if (multi != null)
                    {
                        // The collection's items are not inspected, so a collection holding failed
                        // results still lets ExitMethod run.
                        ok = true;
                    }
                }

                if (ok)
                {
                    var delresult = ExitMethod.Invoke(parameters);


                    

                    return delresult;
                }
            }

            return mainresult;
        }


        /// <summary>
        /// Replaces any existing Label with a text-only one and returns this instance so further
        /// calls can be chained.
        /// </summary>
        public ActionConfiguration WithLabel(string text)
        {
            Label = LabelConfiguration.TextOnly(text);

            return this;
        }

        /// <summary>
        /// Same as the text-only overload, but the label also carries the given icon CSS class.
        /// </summary>
        public ActionConfiguration WithLabel(string text, string icon_class)
        {
            Label = LabelConfiguration.TextAndIcon(text, icon_class);

            return this;
        }
    }
}
