using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    // How to return the result from a dynamic subview button click depending on the dynamic subview type

    public class ReturnActionConfiguration
    {
        public string ActionPropertyName { get; set; }

        /// <summary>
        /// Defaults to the single entry "*", which is replaced unless the caller sets another list.
        /// </summary>
        private List<string> _return_parameters = new List<string>() { "*" };
        public List<string> ReturnParameters
        {
            get { return _return_parameters; }
            set { _return_parameters = value; }
        }
        public ParameterMap ReturnParameterMap { get; set; }

        public string OnlyIfPropertyName { get; set; }
        public Object OnlyIfValue { get; set; }
        public ReturnActionConditionEnum OnlyIfCondition { get; set; }

    }
}
