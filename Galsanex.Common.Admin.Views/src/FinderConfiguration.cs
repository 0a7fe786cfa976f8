/*
 * Names the view and state command a finder opens, the parameters sent to it, and the properties
 * the chosen value and title are read from.
 */
using System;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class FinderConfiguration
    {
        public Type ViewName { get; set; }
        public string StateCommand { get; set; }

        public Galsanex.Common.Lib.ParameterDictionary SendParametersMap { get; set; }

        public string ReturnValuePropertyName { get; set; }
        public string ReturnTitlePropertyName { get; set; }
    }
}
