/*
 * Configures the admin view for multi-page forms used for lead applications. SystemClassID is
 * pinned to LeadApplication's system class: the getter recomputes it, the setter discards input,
 * and new forms are stamped with it. The new and edit layouts rewrite that field with fixed
 * template text. The grid lists records through App.SearchForLeadApplications.
 */
namespace Galsanex.Platform.Application.Views
{
    using static MultiPartForm;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;

    public class LeadApplicationMultiPartFormView : MultiPartFormView
    {

        [DataField]
        public override int SystemClassID
        {
            // A new LeadApplication instance is built on each read just to ask for its class ID;
            // the empty setter means bound values never change it.
            get { return new LeadApplication().GetSystemClassId(); }
            set { }
        }

        public override StateConfiguration Grid
        {
            get
            {
                var config = base.Grid;
                config.Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.SearchForLeadApplications));
                return config;
            }
        }

        public override StateConfiguration New
        {
            get
            {
                var config = base.New;
                // The base method is copied to a local first, and the lambda must call this saved
                // delegate, because reading config.Method inside it would reach the lambda itself.
                var method = config.Method;
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var mpf = method.Invoke(p) as MultiPartForm;
                    mpf.SystemClassID = new LeadApplication().GetSystemClassId();
                    return mpf;
                });
                return config;
            }
        }

        public override LayoutConfiguration GridForm
        {
            get
            {
                var config = base.GridForm;
                config.Label = LabelConfiguration.TextOnly("Application Multi-Page Forms");
                return config;
            }
        }

        public override LayoutConfiguration NewForm
        {
            get
            {
                var config = base.NewForm;
                config.Label = LabelConfiguration.TextOnly("Add Application Multi-Page Form");
                config.Items.ChangeBy("SystemClassID", x => (x as FieldConfiguration).WithTemplate("Used For Lead Applications"));
                return config;
            }
        }

        public override LayoutConfiguration EditForm
        {
            get
            {
                var config = base.EditForm;
                config.Items.ChangeBy("SystemClassID", x => (x as FieldConfiguration).WithTemplate("Used For Lead Applications"));
                return config;
            }
        }
    }
}
