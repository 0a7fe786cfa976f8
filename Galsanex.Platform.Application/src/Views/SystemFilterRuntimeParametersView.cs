/*
 * Sets up a form where the user picks runtime parameter values for a system filter. The user can
 * also load a saved template, update it or save a new one, and then apply the filter. The WRAPPER
 * state loads the outer form and sets its Title from the filter method. The form embeds a
 * SystemFilterParameterView subview whose values come back under "Conditions". Apply reads those
 * values, writes a template when asked, renders a description and returns the parameters as result
 * data. ApplyAndSaveNew only sets a flag and then runs Apply's lambda.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The DataField properties hold the form's data. The state, action and layout properties are
    /// linked by command strings: MAIN with MAINFORM, and WRAPPER with WRAPPERFORM. The button
    /// names in WrapperForm match the action property names below.
    /// </summary>
    public class SystemFilterRuntimeParametersView : ViewConfiguration
    {
        [DataField]
        public string Title { get; set; }

        [DataField]
        public ParameterDictionary ExistingSystemFilterRuntimeParameters { get; set; }

        [DataField]
        public ParameterDictionary SystemFilterParameters { get; set; }

        /// <summary>
        /// Apply reads this flag only when a template ID is selected and SaveAsNewTemplate is
        /// false. WrapperForm hides the checkbox while no template is selected.
        /// </summary>
        [DataField]
        [NiceName("Update loaded template with change(s) above")]
        public bool UpdateTemplate { get; set; }

        [DataField]
        public Guid SystemFilterID { get; set; }

        /// <summary>
        /// This title is required only when saving as a new template. If it is empty, Apply returns
        /// a validation error on this field and writes nothing.
        /// </summary>
        [DataField]
        public string SystemFilterRuntimeParameterTemplateTitle { get; set; }

        /// <summary>
        /// In WrapperForm, changing this picklist value resets the Conditions subview.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(SystemFilterRuntimeParameterTemplate.SystemFilterRuntimeParameterTemplatePickList), Mode = PicklistMode.Type)]
        [NiceName("Template")]
        public Guid? SystemFilterRuntimeParameterTemplateID { get; set; }

        /// <summary>
        /// The following are replicated from SystemFilterParameterView because sometimes this view is passed-in data relative to the subview.
        /// </summary>

        [DataField]
        public Guid FilterConditionID { get; set; }

        [DataField]
        public Guid ParentSystemFilterID { get; set; }

        [DataField]
        public string OperatingOnType { get; set; }

        [DataField]
        public string ParentFilterTitle { get; set; }

        [DataField]
        public string RuntimeParameterTitle { get; set; }

        /// <summary>
        /// The method is named by a string, so renaming GetAllowRuntimeForFilter on
        /// FilterCondition.App will not cause a compile error here.
        /// </summary>
        public StateConfiguration Main 
        { 
            get
            {
                var state = new StateConfiguration();
                state.Command = "MAIN";
                state.LayoutCommand = "MAINFORM";

                state.Method = MethodConfiguration.MethodInvoke(typeof(FilterCondition.App), "GetAllowRuntimeForFilter");

                return state;
            }
        }

        public StateConfiguration Wrapper
        {
            get
            {
                var state = new StateConfiguration();
                state.Command = "WRAPPER";
                state.LayoutCommand = "WRAPPERFORM";

                // The lambda only fills in Title. It returns the same parameter dictionary it
                // received, whether or not a title was found.
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Just setting the view title since it cannot be changed with a SubView.
                    var systemFilterID = p.GetValueOr<string>("SystemFilterID", null);
                    // If no SystemFilterID is passed, p comes back unchanged and the label shows
                    // whatever Title was already there.
                    if (systemFilterID != null)
                    {
                        // If no method is found for the ID, Title is left untouched.
                        var smf = SystemFilter.GetSystemFilterMethod(systemFilterID);

                        if (smf != null)
                        {
                            // The default title is the method name run through ToCapitalizeWords.
                            // A SystemFilter attribute with a non-empty Title replaces it; an
                            // attribute with an empty Title keeps the capitalized name.
                            var title = smf.Name.ToCapitalizeWords();

                            var sfAttribute = smf.GetCustomAttribute<SystemFilter>();
                            if (sfAttribute != null)
                                if (!string.IsNullOrEmpty(sfAttribute.Title))
                                    title = sfAttribute.Title;

                            // WrapperForm's label shows this value through {{Title}}.
                            p["Title"] = title;
                        }
                    }

                    return p;
                });

                return state;
            }
        }

        public ActionConfiguration Close 
        { 
            get
            {
                var action = ActionLibrary.Close("Cancel", "Cancel");
                action.Cancel = true;

                return action;
            }
        }

        public ActionConfiguration ApplyAndSaveNew
        {
            get
            {
                // This action has the same selection, dirty-reset and close settings as Apply. It
                // differs only in the flag it sets before running Apply's logic.
                var action = new ActionConfiguration();
                action.Command = "APPLYANDSAVENEW";
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                action.Label = LabelConfiguration.TextAndIcon("Save as New Template, Then Apply Filter", "tw-icon-save-disk");

                action.ResetDirty = true;
                action.Close = true;

                action.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The flag must be set before delegating, because Apply reads it to require a
                    // title and choose the insert branch. Apply.Method comes from a new
                    // ActionConfiguration built by the Apply getter.
                    p["SaveAsNewTemplate"] = true;
                    return Apply.Method.Invoke(p);
                });

                return action;
            }
        }

        public ActionConfiguration Apply
        {
            get
            {
                var action = new ActionConfiguration();
                action.Command = "APPLY";
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                action.Label = LabelConfiguration.TextAndIcon("Apply Filter", "tw-icon-check");

                action.ResetDirty = true;
                action.Close = true;

                action.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The result starts as a success and gathers template insert or update results
                    // through +=.
                    var vrc = ValidationResultCollection.Success;
                    var saveAsNewTemplate = p.GetValueOr<bool>("SaveAsNewTemplate", false);
                    var saveAsNewTemplateTitle = p.GetValueOr<string>("SystemFilterRuntimeParameterTemplateTitle", null);
                    var updateExistingTemplate = p.GetValueOr<bool>("UpdateTemplate", false);
                    var systemFilterRuntimeParameterTemplateID = p.GetValueOr<Guid?>("SystemFilterRuntimeParameterTemplateID", default(Guid?));
                    var systemFilterID = p.GetValueOr<string>("SystemFilterID", null);
                    // A missing filter ID throws, unlike a missing title, which comes back as a
                    // validation result.
                    if (systemFilterID == null) throw new Exception("A SystemFilterID was not provided!  Please email tech support.");

                    // This check runs before any parameters are read. An empty title therefore
                    // stops the action before a template is written, and the result carries no
                    // Data.
                    if (saveAsNewTemplate && string.IsNullOrEmpty(saveAsNewTemplateTitle))
                    {
                        vrc.AddResult("SystemFilterRuntimeParameterTemplateTitle", "Please provide a title for the new template.");
                        return vrc;
                    }

                    // Conditions holds the posted value of the Conditions subview in WrapperForm.
                    var conditions = p.GetValueOr<ParameterDictionary>("Conditions", null);
                    var advancedUIParameters = conditions.GetValueOr<ParameterDictionary>("AdvancedUIParameters", null);
                    var classicUIParameters = conditions.GetValueOr< Dictionary<string, object>>("ClassicUIParameters", null);
                    var parameterDictionary = new ParameterDictionary();

                    // Advanced UI parameters take priority over classic ones. Their
                    // ParameterValues entry replaces p["Conditions"], so the returned data holds
                    // only the flat value dictionary. If neither form is present,
                    // parameterDictionary stays empty and Conditions is left as posted.
                    if (advancedUIParameters != null)
                    {
                        var cleanParameters = advancedUIParameters.GetValueOr<Dictionary<string, object>>("ParameterValues", null);
                        p["Conditions"] = cleanParameters;

                        parameterDictionary = new ParameterDictionary(cleanParameters);
                    }
                    else if (classicUIParameters != null)
                    {
                        p["Conditions"] = classicUIParameters;
                        parameterDictionary = new ParameterDictionary(classicUIParameters);
                    }

                    // Saving as new wins over updating. An update happens only when a template is
                    // selected and UpdateTemplate is checked. In every other case no template is
                    // written.
                    if (saveAsNewTemplate)
                    {
                        vrc += SystemFilterRuntimeParameterTemplate.App.QuickInsertFromUI(saveAsNewTemplateTitle, systemFilterID, parameterDictionary);
                    }
                    else if (systemFilterRuntimeParameterTemplateID.HasValue) 
                    {
                        if (updateExistingTemplate)
                        {
                            vrc += SystemFilterRuntimeParameterTemplate.App.QuickUpdateFromUI(systemFilterRuntimeParameterTemplateID.Value, parameterDictionary);
                        }
                    }
                    // Any failed insert or update returns the failures at once, before a
                    // description is rendered or Data is set.
                    if (!vrc.WasSuccessful)
                        return vrc;

                    // The description is rendered from a new ParameterDictionary built from the
                    // parameters. It is stored in p, and p becomes the Data of the successful
                    // result.
                    var description = SystemFilter.RenderDescription(systemFilterID, new ParameterDictionary(parameterDictionary));
                    p["FullParametersDescription"] = description;

                    vrc.Data = p;

                    return vrc;
                });

                return action;
            }
        }

        /// <summary>
        /// The MAINFORM layout shows a heading with RuntimeParameterTitle next to a nested
        /// SystemFilterParameterView, opened in its WRAPPER state. Its values are bound to
        /// SystemFilterParameters, and it resets whenever SystemFilter changes.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                var mainForm = new FormConfiguration();
                mainForm.LayoutCommand = "MAINFORM";
                mainForm.DataFields = new List<string> { "FilterConditionID", "ParentFilterTitle", "ParentSystemFilterID", "SystemFilter", "RuntimeParameterTitle", "SystemFilterParameters" };
                mainForm.CssClass = "tw-rtp-main-form-wrapper";

                mainForm.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("You may adjust the following parameters for this filter:"),
                    new InlineListConfiguration
                    {
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<b>{{RuntimeParameterTitle}}</b>"),

                            SubviewConfiguration.Simple(null, typeof(SystemFilterParameterView), "WRAPPER")
                                .WithPropertyName("SystemFilterParameters")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "SystemFilter",
                                    Type = DataAwareChangeTypeEnum.Reset
                                })
                        }
                    }
                };

                return mainForm;
            }
        }

        /// <summary>
        /// The WRAPPERFORM layout is the outer form. Its parts run top to bottom: the template
        /// picker row, the Conditions subview that Apply reads, the UpdateTemplate checkbox, a
        /// collapsed fieldset for saving a new template, and the Apply and Close buttons.
        /// IgnoreDirty is set on this form.
        /// </summary>
        public LayoutConfiguration WrapperForm
        {
            get
            {
                var wrapperForm = new FormConfiguration();
                wrapperForm.LayoutCommand = "WRAPPERFORM";
                wrapperForm.Label = LabelConfiguration.TextOnly("Configure and run system filter:<br /> {{Title}}");
                wrapperForm.DataFields = new List<string> { "SystemFilterID", "Title", "SystemFilterRuntimeParameterTemplateID", "UpdateTemplate", "ExistingSystemFilterRuntimeParameters" };
                wrapperForm.CssClass = "tw-runtime-filter-params-view-wrapper";
                wrapperForm.HideLabels = true;
                wrapperForm.IgnoreDirty = true;

                // The numbers paired with fields are column widths out of 12. For example, the
                // label and the template picker each take 6, so together they fill the row.
                wrapperForm.Items = new List<LayoutFieldConfiguration> 
                {
                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    { 
                        { FieldConfiguration.TemplateField("Load saved template (optional)").WithQuickTip("Templates pre-fill saved values for the fields below. Templates may save you a little time when you need to run a filter with a particular set of values often. To create a template, select the values below and save your selection as a template."), 6 },
                        { FieldConfiguration.Auto("SystemFilterRuntimeParameterTemplateID").WithDontAddLabel(), 6 }
                    }),

                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    { 
                        { FieldConfiguration.TemplateField("<hr />"), 12 }
                    }),

                    SubviewConfiguration.Simple(null, typeof(SystemFilterParameterView), "WRAPPER")
                        .WithPropertyName("Conditions")
                        .WithDataAwareness(new DataAwareChangeConfiguration 
                        { 
                            PropertyName = "SystemFilterRuntimeParameterTemplateID",
                            Type = DataAwareChangeTypeEnum.Reset
                        }),

                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    {
                        { FieldConfiguration.TemplateField("<div style='margin-top: -10px;'><hr /></div>"), 12 }
                    }),
                    
                    FieldConfiguration.CheckBox("UpdateTemplate")
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "SystemFilterRuntimeParameterTemplateID",
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),

                    new FieldSetConfiguration 
                    {
                        Label = LabelConfiguration.TextOnly("<span class='icon-save'></span> Click here to save selections as a template"),
                        Collapsed = true,
                        CssClass = "tw-save-new-template-fieldset-wrapper",
                        Items = new List<LayoutFieldConfiguration> 
                        {
                            new Fast.Horizontal(new Fast.Fields.Horizontal
                            { 
                                FieldConfiguration.TextBox("SystemFilterRuntimeParameterTemplateTitle", "Title for new template").WithCssClass("tw-new-template-title-field"),
                                FieldConfiguration.Button("ApplyAndSaveNew").WithWrapperCssClass("tw-wide-apply-and-save-button")
                            }).WithCssClass("tw-save-new-template-wrapper")
                        }
                    },

                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    {
                        { FieldConfiguration.Button("Apply"), 2 },
                        { FieldConfiguration.Button("Close"), 2 }
                    }).WithCssClass("tw-runtime-filter-buttons-wrapper")
                };

                return wrapperForm;
            }
        }
    }
}
