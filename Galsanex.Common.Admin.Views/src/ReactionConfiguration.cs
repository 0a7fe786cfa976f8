using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class ReactionConfiguration
    {
        public ReactionTriggerConfiguration Trigger { get; set; }
        public ReactionTriggerConfiguration OnBlurTrigger { get; set; }
        public MethodConfiguration ReactionMethod { get; set; }

        public List<LocalResultConfiguration> LocalResult { get; set; }

        /// <summary>
        /// A list of layout indexes that should be refreshed (if not null) whenever the reaction method returns normally
        /// </summary>
        public List<string> TemplateRefreshes { get; set; }
    }
    public class ReactionResultDictionary : Dictionary<string, ParameterDictionary>
    {
        /// <summary>
        /// Values are grouped by trigger value; a repeated target property under the same trigger
        /// overwrites the earlier value. Returns this so calls can be chained.
        /// </summary>
        public ReactionResultDictionary Add(string TriggerValue, string TargetPropertyName, object NewValue)
        {
            var map = this.ContainsKey(TriggerValue) ? this[TriggerValue] : new ParameterDictionary();
            map[TargetPropertyName] = NewValue;
            this[TriggerValue] = map;
            return this;
        }
    }
    public class ReactionTriggerConfiguration
    {
        /// <summary>
        /// Gets or sets the name of the Property (or properties) that should be watched for a change.  If NULL (i.e. not set), then no particular middle tier Method
        /// will be invoked when the property changes or even when the Form is first loaded.
        /// </summary>
        public List<string> PropertyNames { get; set; }

        public ReactionTriggerConfiguration(params string[] PropertyNames)
        {
            // Calling with no names gives an empty list; passing an explicit null array throws
            // ArgumentNullException from ToList.
            this.PropertyNames = PropertyNames.ToList();
        }

        /// <summary>
        /// Without this overload TriggerOn keeps its default of OnChange.
        /// </summary>
        public ReactionTriggerConfiguration(ReactionTriggerEnum Type, params string[] PropertyNames)
        {
            this.PropertyNames = PropertyNames.ToList();
            this.TriggerOn = Type;
        }

        public enum ReactionTriggerEnum { OnChange, OnBlur,
            // Other names callers give these members.
            AnyChange = OnChange, DataChange = OnChange, PropertyChange = OnChange,
            Blur = OnBlur, BlurOrSpinnerEvent = OnBlur,
        }
        public ReactionTriggerEnum TriggerOn { get; set; }

    }

    /// <summary>
    /// A request from the browser that's sent back when the browser requests a reaction - mostly to run methods on the middle tier for picklist
    /// models
    /// </summary>
    public class ReactionRequestConfiguration
    {
        public string View { get; set; }
        /// <summary>
        /// The command that can be used to lookup the right instance regardless of which tab the request came from
        /// </summary>
        public string LayoutCommand { get; set; }
        /// <summary>
        /// Data to pass through to the reaction method itself
        /// </summary>
        public ParameterDictionary Parameters { get; set; }
        public string MethodName { get; set; }

        /// <summary>
        /// Runs the first reaction on the requested layout whose method name matches; if none
        /// matches, nothing is written to the response.
        /// </summary>
        public void WriteResultToResponse(HttpContext context)
        {
            // Ensures the context is not null before any view or layout lookup.
            ValidateParameter.EnsureObjectIsNotNull<ReactionRequestConfiguration>(context, "context", "WriteResultToResponse", true);
            // The view is rebuilt from its name on each request, so the reaction list comes from
            // current configuration and not from browser data.
            var view = ViewConfiguration.CreateInstance(this.View);
            var layout = view.GetLayout(this.LayoutCommand);
            var reactions = layout.Reactions;
            foreach(var reaction in reactions)
            {
                if (reaction.ReactionMethod != null && reaction.ReactionMethod.Name == this.MethodName)
                {
                    // invoke the method here
                    var result = reaction.ReactionMethod.Invoke(this.Parameters);

                    // turn the result into json, including nulls
                    ResultConfiguration rc = new ResultConfiguration(result);
                    // Nulls are written out as well, so the browser can tell a property set to
                    // null from one left untouched.
                    rc.WriteJsonWithNulls(context.Response.Output);
                    break;
                }
            }
        }
    }
}
