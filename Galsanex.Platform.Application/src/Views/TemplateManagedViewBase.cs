/*
 * Provides the shared base for template views tied to one system class and one datasource.
 * Subclasses supply the class id, datasource id and form label texts. New sends these ids to
 * Template.App's NewFlexible to create the record. NewForm replaces the inherited layout with a
 * title and active row, then a row with a markers area beside a large HTML editor.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;
    using Common.Lib;
    using Common.Lib.Application;
    using Common.Lib.Linq;
    using System;
    using System.Collections.Generic;


    public abstract class TemplateManagedViewBase : TemplateView
    {
        /// <summary>
        /// Each subclass must provide these; New and NewForm read them each time they are built.
        /// </summary>
        public abstract override Guid? DatasourceID { get; }
        public abstract string NewFormLabelText { get; }
        public abstract string EditFormLabelText { get; }


        /// <summary>
        /// Exposed as form data under the label "Template Operates On".
        /// </summary>
        [DataField]
        [NiceName("Template Operates On")]
        public abstract override int? TemplateSystemClassID { get; }
        /// <summary>
        /// The method fills the parameters TemplateSystemClassID and DatasourceID from the subclass
        /// and sets MetaDataGroupID to null, then invokes NewFlexible on Template.App with them.
        /// </summary>
        public override StateConfiguration New => base.New.Set(x=>x.Method = MethodConfiguration.LambdaMethod(p => { p["TemplateSystemClassID"] = TemplateSystemClassID; p["DatasourceID"] = DatasourceID; p["MetaDataGroupID"] = null; return MethodConfiguration.MethodInvoke(typeof(Template.App), "NewFlexible").Invoke(p); }));
        /// <summary>
        /// Adds DatasourceTitle as form data and takes the label from NewFormLabelText; the items
        /// are replaced rather than amended. Row 1 holds Title and the Active checkbox. Row 2 pairs
        /// DatasourceMarkersTemplate with the value 4, beside a FlexValue(8) container that holds
        /// the advanced HTML editor for TemplateText, 500 high.
        /// </summary>
        public override Common.Admin.Views.LayoutConfiguration NewForm => base.NewForm
                                                                            .Set(x=>x.DataFields.Add(nameof(DatasourceTitle)))
                                                                            .Set(x=>x.Label= LabelConfiguration.TextOnly(NewFormLabelText))
                                                                            .Set(x=>x.Items = new List<LayoutFieldConfiguration>{new FH(new FFH(){FieldConfiguration.Auto(nameof(Title)),FieldConfiguration.CheckBox(nameof(Active))}),
                                                                                new FH(new FFH(){{ FieldConfiguration.TemplateField("DatasourceMarkersTemplate"),4}
                                                                                , ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(8),new List<LayoutFieldConfiguration>{
                                                                                       FieldConfiguration.HtmlEditor(nameof(TemplateText) ,"Template Text" , HtmlEditorModeEnum.Advanced).WithSize(SizeConfiguration.HeightValue(500))})})});
    }
}
