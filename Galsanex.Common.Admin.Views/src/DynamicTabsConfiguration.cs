using System;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class DynamicTabsConfiguration
    {
        public Type ViewName { get; set; }
        public string Command { get; set; }
        public string DisplayCommand { get; set; }
        public string TitleTemplate { get; set; }

        ///<summary>
        ///The PropertyName looked for on the data object to define a css class for the tab, if the template actually yields a column named TabClass.
        ///</summary>
        public string TabClassPropertyname { get; set; }

        ///<summary>
        ///This will trigger 'reframe after send (ie: closing)' on all tabs, as a way to update their headers. Normally (when this is not true), a tab only updates the title on a read event.
        ///</summary>
        public bool RefreshTitlesOnReload { get; set; }
    }
}
