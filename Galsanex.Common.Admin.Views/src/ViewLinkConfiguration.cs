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

        /// <summary>
        /// Opens the view in a modal window with the given command.
        /// </summary>
        public static ViewLinkConfiguration ShowModal(System.Type view_name, string command)
        {
            return new ViewLinkConfiguration { ViewName = view_name, Command = command, Launch = new LaunchConfiguration { Type = LaunchType.ModalWindow } };
        }

        public static ViewLinkConfiguration ShowTypedModal<TView>(string text)
        {
            return ShowModal(typeof(TView), null).WithText(text);
        }

        /// <summary>
        /// The link's own command is the one ViewConfiguration finds it by; command is run on the view.
        /// </summary>
        public static ViewLinkConfiguration Simple(LabelConfiguration label, System.Type view_name, string view_link_command, string command)
        {
            return new ViewLinkConfiguration { Label = label, ViewName = view_name, ViewLinkCommand = view_link_command, Command = command };
        }

        /// <summary>
        /// A link labelled text that runs command with the parameters given as a query string (a=1&amp;b=2).
        /// </summary>
        public static ViewLinkConfiguration For(string text, string command, string query)
        {
            var parameters = new Galsanex.Common.Lib.ParameterDictionary();
            var values = System.Web.HttpUtility.ParseQueryString(query ?? "");
            foreach (string key in values) parameters[key] = values[key];
            return new ViewLinkConfiguration { Command = command, Parameters = parameters }.WithText(text);
        }

        public static ViewLinkConfiguration GenerateFile(string text)
        {
            return new ViewLinkConfiguration { IsFileDownload = true }.WithText(text);
        }

        public ViewLinkConfiguration WithText(string text)
        {
            this.Label = LabelConfiguration.TextOnly(text);
            return this;
        }
    }
}
