/*
 * Describes a form layout: label width and alignment, padding, default field size, panel layout,
 * and when to refresh or reset validations. Its Type is fixed to Form. MakeFieldHidden walks the
 * inherited Items, hides the matching field items and returns the same form for chaining.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class FormConfiguration : LayoutConfiguration
    {
        /// <summary>
        /// Backs LabelWidth, so a new form starts with 100 unless the width is set.
        /// </summary>
        int _label_width = 100;
        
        public override LayoutType Type
        {
            get
            {
                return LayoutType.Form;
            }
        }

        public int LabelWidth 
        { 
            get{ return _label_width; } 
            set{ _label_width = value; } 
        }

        public bool HideLabels { get; set; }

        public int? Padding { get; set; }

        public SizeConfiguration DefaultFieldSize { get; set; }
        public string EmptyDatasetText { get; set; }

        public bool RequestFlattening { get; set; }

        /// <summary>
        /// Backs PanelLayout, so a new form starts with "form" unless set.
        /// </summary>
        string _panellayout = "form";
        public string PanelLayout 
        {
            get{ return _panellayout; }
            set{ _panellayout = value; }
        }

        

        public DataAwareChangeConfiguration ResetValidationsWhen { get; set; }

        public LabelAlign LabelAlign { get; set; }

        public bool DontShowTheErrorBox { get; set; }

        public List<string> RefreshOnPropertyNameChange { get; set; }

        public string HeaderCssClass { get; set; }
        /// <summary>
        /// Every item whose PropertyName equals the name, compared case-sensitively, is passed to
        /// the lambda. FieldConfiguration items are hidden. For a matching item of any other type
        /// the lambda returns null, because the cast fails.
        /// </summary>
        public FormConfiguration MakeFieldHidden(string propertyname)
        {
            Items.ChangeBy(p => p.PropertyName == propertyname, item =>
            {
                var item_field = item as FieldConfiguration;

                if (item_field != null)
                    item_field.MakeHidden();

                return item_field;
            });
           
            return this;
        }
    }
}
