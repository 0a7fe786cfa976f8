namespace Galsanex.Common.Admin.Views
{
    public class ViewLinkConfiguration : ActionableConfiguration
    {
        public override string ActionType { get { return "viewlink"; } }

        // Navigation - mostly it should be used to pass the Parameters to launch a Command.
        public System.Type ViewName { get; set; }
        public string Command { get; set; }
        public string LayoutCommand { get; set; }
        public string ViewLinkCommand { get; set; }
        public bool CanAcceptTwoRows { get; set; }
        public Galsanex.Common.Lib.ParameterDictionary Parameters { get; set; }
    }
}
