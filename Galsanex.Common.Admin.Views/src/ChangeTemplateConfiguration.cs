/*
 * Expands a field that switches between a template view and an editor into a flat list of layout
 * items. ToFields builds two containers, each shown only while the bound PropertyName holds a
 * given value: TemplateShowValue for the template and EditorShowValue for the editor. Quick-set
 * buttons write those same values to that property, so clicking one hides one container and shows
 * the other. Optional action buttons come before the two containers.
 */
using System;
using System.Collections.Generic;
using System.Web;


using Newtonsoft.Json;


using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class ChangeTemplateConfiguration : LayoutFieldConfiguration
    {
        public enum CommandSideEnum
        {
            Top,
            Right,
            Bottom,
            Left,
        }
        public string TemplateShowValue { get; set; }

        public string EditorShowValue { get; set; }

        public LabelConfiguration ShowEditorLabel { get; set; }
        public LabelConfiguration CloseEditorLabel { get; set; }

        public CommandSideEnum EditorCommandSide { get;  set; }

        public CommandSideEnum TemplateCommandSide { get; set; }

        public string TemplateLabelText { get; set; }
        public string EditorLabelText { get; set; }

        public int TemplateSplit { get; set; }
        public int EditorSplit { get; set; }

        public string Template { get; set; }
        /// <summary>
        /// Editor fields; ToFields wraps this list as it stands in the editor container.
        /// </summary>
        public List<LayoutFieldConfiguration> Items { get; set; }


        public List<string> AdditionalTemplateActionPropertyNames { get; set; }


        /// <summary>
        /// Requires PropertyName and throws when it is null or empty, quoting Template in the
        /// message. The result holds one button per additional action name, then the template
        /// container, then the editor container. For example, with two action names it returns 4
        /// items.
        /// </summary>
        public List<LayoutFieldConfiguration> ToFields()
        {
            if (string.IsNullOrEmpty(this.PropertyName)) throw new Exception("A PropertyName was not specified on ChangeTemplateConfiguration when .ToFields was called! The template field: " + this.Template);
            var final_result = new List<LayoutFieldConfiguration>();
            // Extra action buttons come first in the list, ahead of the two fieldsets in the
            // returned result.
            if ((this.AdditionalTemplateActionPropertyNames != null) && (this.AdditionalTemplateActionPropertyNames.Count > 0))
            {
                foreach (var pname in this.AdditionalTemplateActionPropertyNames)
                {
                    final_result.Add(FieldConfiguration.Button(pname));
                }
            }

            // One horizontal row at anchor 99 holds the template at flex 90 and the open-editor
            // button at flex 10. That button sets PropertyName to EditorShowValue.
            var template_area = new List<LayoutFieldConfiguration>()
            {
                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.TemplateField(this.Template).WithSize(SizeConfiguration.FlexValue(90)),
                    FieldConfiguration.QuickSetButton(this.PropertyName, this.EditorShowValue, this.ShowEditorLabel).WithSize(SizeConfiguration.FlexValue(10))
                })

            };

            // With no TemplateLabelText the row goes in a plain container; otherwise it goes in a
            // fieldset titled by that text, which keeps the default Form layout.
            var first_fieldset = string.IsNullOrEmpty(this.TemplateLabelText) ? ContainerConfiguration.SimpleContainer(SizeConfiguration.AnchorValue(99), template_area) : ContainerConfiguration.Fieldset(this.TemplateLabelText, new FieldSetConfiguration() {CssClass="tw-top-fieldset", Items = template_area });
            // Visible only while PropertyName equals TemplateShowValue.
            first_fieldset.DataAwareness = new DataAwareChangeConfiguration() {PropertyName=this.PropertyName, Type=DataAwareChangeTypeEnum.Show, Value = this.TemplateShowValue };

            var editor_area_size = SizeConfiguration.AnchorValue(99);
            // With a close button, the editor fields take flex 9 beside the button's flex 1, about
            // 90% of the row. Without one, they fill the row at anchor 99.
            if (this.CloseEditorLabel != null)
            {
                editor_area_size = SizeConfiguration.FlexValue(9);
            }
            var editor_area = new List<LayoutFieldConfiguration>(){
                ContainerConfiguration.SimpleContainer(editor_area_size, this.Items)

            };
            
            if (this.CloseEditorLabel != null)
            {
                // The close button sets PropertyName back to TemplateShowValue, which switches the
                // display to the template.
                editor_area.Add(FieldConfiguration.QuickSetButton(this.PropertyName, this.TemplateShowValue, this.CloseEditorLabel).WithSize(SizeConfiguration.FlexValue(1)));
            }

            // Wraps the editor cells in a single horizontal row, replacing the list the row was
            // built from.
            editor_area = new List<LayoutFieldConfiguration>() {
                ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), editor_area)
            };

            // Unlike the template fieldset, the editor fieldset uses the Column layout.
            var second_fieldset = string.IsNullOrEmpty(this.EditorLabelText) ? ContainerConfiguration.SimpleContainer(SizeConfiguration.AnchorValue(99), editor_area) : ContainerConfiguration.Fieldset(this.EditorLabelText, new FieldSetConfiguration() {CssClass = "tw-top-fieldset", Layout = FieldSetLayout.Column, Items = editor_area });

            // Visible only while PropertyName equals EditorShowValue; if both show values are
            // equal, both containers show at once.
            second_fieldset.DataAwareness = new DataAwareChangeConfiguration() { PropertyName = this.PropertyName, Type = DataAwareChangeTypeEnum.Show, Value = this.EditorShowValue };

            var right_result = new List<LayoutFieldConfiguration>() {
                first_fieldset,
                second_fieldset   
            };

            final_result.AddRange(right_result);
            return final_result;
        }

        public override LayoutFieldType Type => LayoutFieldType.Container;
    }
}
