/*
 * Three field configurations. Each constructor sets the inherited FieldType after the base
 * constructor runs. The line and bar charts name the properties that supply data values and
 * categories, and they can hide the legend. The date picker holds begin and end bounds plus a
 * start date.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    public class LineChartConfiguration : FieldConfiguration
    {
        public LineChartConfiguration()
            : base()
        {
            FieldType = FieldType.LineChart;
        }

        public string DataPropertyName { get; set; }
        public string CategoryPropertyName { get; set; }
        public bool HideLegend { get; set; }

        public bool UseFullRecords { get; set; }
    }

    public class BarChartConfiguration : FieldConfiguration
    {
        public BarChartConfiguration()
            : base()
        {
            FieldType = FieldType.BarChart;
        }

        public string DataPropertyName { get; set; }
        public string CategoryPropertyName { get; set; }
        public bool HideLegend { get; set; }
    }

    public class DatePickerConfiguration : FieldConfiguration
    {
        public DatePickerConfiguration()
            : base()
        {
            FieldType = FieldType.DatePicker;
        }

        public DateTime? BeginDate { get; set; }
        /// <summary>
        /// Each bound can be given in three forms, all optional: a fixed date, an integer offset,
        /// or a property name.
        /// </summary>
        public int? BeginDateOffset { get; set; }
        public string BeginDatePropertyName { get; set; }
        public DateTime? EndDate { get; set; }
        public int? EndDateOffset { get; set; }
        public string EndDatePropertyName { get; set; }
        public DateTime? StartDate { get; set; }
    }
}
