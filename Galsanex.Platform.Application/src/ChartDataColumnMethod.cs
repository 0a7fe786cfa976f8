/*
 * Attribute that marks a column method with an ID and title; the scan that finds it fills in
 * Method.
 */
using System;
using System.Reflection;

namespace Galsanex.Platform.Application {
    public class ChartDataColumnMethod : System.Attribute {
        public ChartDataColumnMethod(string ID, string Title) {
            this.ID = ID;
            this.Title = Title;
        }

        public string Title { get; set; }

        public int Order { get; set; }

        public string ID { get; set; }

        public MethodInfo Method { get; set; }
    }
}
