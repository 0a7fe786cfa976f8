/*
 * Exception describing a parameter whose value did not match the type a view method expected. It
 * records the view, the method, the parameter name and value, and the expected and received type
 * names.
 */
using System;

namespace Galsanex.Common.Lib
{
    public class ResultTypeDidNotMatchExpectedResult : Exception
    {
        public string ViewName { get; set; }
        public string MethodName { get; set; }
        public string ParameterName { get; set; }
        public string ExpectedTypeName { get; set; }
        public string ReceivedTypeName { get; set; }
        public object ParameterValue { get; set; }

        /// <summary>
        /// The constructor takes the value before the name, which is a different order from the
        /// properties.
        /// </summary>
        public ResultTypeDidNotMatchExpectedResult(string view_name, string full_method_name, object parameter_value, string parameter_name,string expected_type_name, string received_type_name)
        {
            ViewName = view_name;
            MethodName = full_method_name;
            ParameterName = parameter_name;
            ExpectedTypeName = expected_type_name;
            ReceivedTypeName = received_type_name;
            ParameterValue = parameter_value;
         
        }

        public ResultTypeDidNotMatchExpectedResult() { }

        public override string Message
        {
            get
            {
                // Message puts each field on its own line, with a tab after the label and CRLF
                // line breaks; ParameterValue prints through its ToString, and null fields print
                // empty.
                string format = "A parameter mismatch has occured.\r\nView:\t{0}\r\nMethod:\t{1}\r\nParameter Name:\t{2}\r\nParameter Value:\t{3}\r\nExpected Type:\t{4}\r\nReceived Type:\t{5}\r\n";
                return string.Format(format, ViewName, MethodName, ParameterName,ParameterValue, ExpectedTypeName, ReceivedTypeName);
            }
        }
    }
}
