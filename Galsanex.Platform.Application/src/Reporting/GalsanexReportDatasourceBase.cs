/*
 * Provides a generic base for report datasources that take a typed parameter object and return a
 * list of rows. Callers reach a subclass's Run either through the interface's GetData, which casts
 * an untyped parameter object, or through validation, which first builds a fresh parameter
 * instance from a dictionary. Four filter configs, a custom and a system one for each of the
 * primary and secondary sides, are folded into a QueryModifier. That modifier is then turned into
 * a CustomFilter from the JalmeVo namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting
{
    public abstract class GalsanexReportDatasourceBase<Tparameters, TResult> : IReportDatasource
        where Tparameters : class
    {
        protected GalsanexReportDatasourceBase() { }

        /// <summary>
        /// Subclasses produce the report rows here; GetData forwards to it after casting.
        /// </summary>
        public abstract List<TResult> Run(Tparameters Parameters);

        /// <summary>
        /// XmlIgnore keeps this and the filter configs below out of XML serialization of the
        /// datasource.
        /// </summary>
        [DoNotExport]
        [XmlIgnore]
        public List<Guid> SelectedIDs { get; set; }

        /// <summary>
        /// The default accepts any parameters; subclasses override to add checks.
        /// </summary>
        public virtual ValidationResultCollection ValidateParameters(Tparameters Parameters)
        {
            return ValidationResultCollection.Success;
        }
        /// <summary>
        /// Builds a new parameter instance, fills it from the dictionary with ApplyDictionary, then
        /// runs the typed overload, so overrides see the same values a report run would get.
        /// </summary>
        public ValidationResultCollection ValidateParameters(ParameterDictionary Parameters)
        {
            var final = this.GetParametersObject() as Tparameters;
            final.ApplyDictionary(Parameters);
            return ValidateParameters(final);
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on Tparameters and
        /// throws MissingMethodException without one.
        /// </summary>
        public object GetParametersObject()
        {
            return Activator.CreateInstance(typeof(Tparameters));
        }
        /// <summary>
        /// Explicit implementation, so it is reachable only through IReportDatasource; a wrong
        /// parameter type throws InvalidCastException, while null is passed on to Run as null.
        /// </summary>
        System.Collections.IEnumerable IReportDatasource.GetData(object Parameters)
        {
            return Run((Tparameters)Parameters);
        }

        [DoNotExport]
        [XmlIgnore]
        public ReportCustomFilterConfig PrimaryCustomFilter { get; set; }

        [DoNotExport]
        [XmlIgnore]
        public ReportSystemFilterConfig PrimarySystemFilter { get; set; }

        [DoNotExport]
        [XmlIgnore]
        public ReportCustomFilterConfig SecondaryCustomFilter { get; set; }

        [DoNotExport]
        [XmlIgnore]
        public ReportSystemFilterConfig SecondarySystemFilter { get; set; }

        /// <summary>
        /// The custom config is applied before the system one onto the same new modifier; a null
        /// config is skipped, and with both null an empty modifier is returned.
        /// </summary>
        public QueryModifier GetPrimaryModifier()
        {
            var custom = this.PrimaryCustomFilter;
            var system = this.PrimarySystemFilter;

            var final = new QueryModifier();
            if (custom != null)
                custom.ApplyTo(final);

            if (system != null)
                system.ApplyTo(final);

            return final;
        }
        public QueryModifier GetSecondaryModifier()
        {
            var custom = this.SecondaryCustomFilter;
            var system = this.SecondarySystemFilter;

            var final = new QueryModifier();
            if (custom != null)
                custom.ApplyTo(final);

            if (system != null)
                system.ApplyTo(final);

            return final;
        }

        /// <summary>
        /// A stored filter ID is checked first, so it wins when the modifier carries both an ID and
        /// a system filter ID; with neither, the result is null.
        /// </summary>
        public JalmeVo.Common.Filtering.CustomFilter BuildCustomFilterForPrimary()
        {
            var modifier = this.GetPrimaryModifier();

            if (modifier.FilterID.HasValue)
                return JalmeVo.Data.Filters.GetCustomFilterFor(modifier.FilterID.Value, ConvertParams(modifier.FilterParameters));
            if (!String.IsNullOrEmpty(modifier.SystemFilterID))
                return JalmeVo.Data.Filters.GetCustomFilterForSystemFilter(modifier.SystemFilterID, From(modifier.SystemFilterParameters));

            return null;
        }
        public JalmeVo.Common.Filtering.CustomFilter BuildCustomFilterForSecondary()
        {
            var modifier = this.GetSecondaryModifier();

            if (modifier.FilterID.HasValue)
                return JalmeVo.Data.Filters.GetCustomFilterFor(modifier.FilterID.Value, ConvertParams(modifier.FilterParameters));
            if (!String.IsNullOrEmpty(modifier.SystemFilterID))
                return JalmeVo.Data.Filters.GetCustomFilterForSystemFilter(modifier.SystemFilterID, From(modifier.SystemFilterParameters));

            return null;
        }
        /// <summary>
        /// Adds one entry per runtime parameter, keyed by its FilterConditionID, with its Changes
        /// dictionary converted through From.
        /// </summary>
        public JalmeVo.Common.ConditionParameters ConvertParams(RuntimeFilterParameter[] parameters)
        {
            var final = new JalmeVo.Common.ConditionParameters();
            foreach (var c in parameters)
            {
                final.Add(c.FilterConditionID, From(c.Changes));
            }
            return final;
        }

        /// <summary>
        /// Copies every key and value pair into a new JsonTyped through its indexer.
        /// </summary>
        private static JalmeVo.Common.JsonTyped From(ParameterDictionary dict)
        {
            var final = new JalmeVo.Common.JsonTyped();
            foreach (var key in dict.Keys)
            {
                final[key] = dict[key];
            }
            return final;
        }
    }
}
