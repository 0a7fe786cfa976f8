/*
 * Defines the individual volunteer hours report over a date range on DevExpressReportWrapper. Its
 * only parameters are StartDate and EndDate, which start at the begin and end dates of the
 * client's current super term. It declares no pick lists or radio groups. GetExportBuilder
 * flattens VolunteerHoursByVolunteerReportDatasource rows into a spreadsheet by reflection, one
 * column per exportable property.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using ParameterContainer = Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers.VolunteerHoursByVolunteerReportDatasource.Parameters;
using Galsanex.Platform.Application.Reporting.ReportNew;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Volunteers
{
    public class VolunteerHoursByVolunteerReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource => new VolunteerHoursByVolunteerReportDatasource();

        public override bool CanExportToExcel => true;
        public override bool HidePreviewButon => true;

        public override LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            // ObjectData must be a List of VolunteerHoursByVolunteerReportDatasource; any other
            // object makes the as cast yield null.
            var submissions = ObjectData as List<VolunteerHoursByVolunteerReportDatasource>;

            LantaDexBuilder builder = new LantaDexBuilder("VolunteersHoursByDateRange");

            #region Create Header Row
            // DoNotExport properties are dropped, and the header and the cells reuse this one
            // filtered sequence, so columns stay aligned.
            var propertyInfos = typeof(VolunteerHoursByVolunteerReportDatasource).GetProperties().Where(x => !x.HasCustomAttribute(typeof(DoNotExport)));

            var columnNames = propertyInfos.Select(x => x.Name);

            //Header Row
            builder.AddHeaderRow(columnNames.ToArray());

            #endregion

            #region Create Data Rows

            foreach (var vol in submissions)
            {
                var cells = propertyInfos.Select(x => new LantaDexCell(x.GetValue(vol)));

                builder.AddRow(cells.ToArray());

            }

            #endregion
            return builder;
        }


        #region Ctor
        public VolunteerHoursByVolunteerReport()
        {
            Init();
        }

        private void Init()
        {
            // Only the two nullable date parameters are registered, and neither sets Visible.
            Parameters.AddRange(new Parameter[]{
                new Parameter() {Name = "StartDate", Type = typeof(DateTime?)},
                new Parameter() {Name = "EndDate", Type = typeof(DateTime?)}
            });
        }
        #endregion Ctor

        public override string NiceReportTitle
        {
            get
            {
                return "Individual Volunteer Hours by Date Range";
            }
        }

        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Volunteer), "VIEW");
            }
        }

        public override string Instructions
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty map, as RadioGroups below does, so no parameter here is bound to a pick
        /// list or radio group.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                return new Dictionary<string, Type>();
            }
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                return new Dictionary<string, List<PickListItem>>()
                {

                };
            }
        }


        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    {nameof(ParameterContainer.StartDate),"Start Date" },
                    {nameof(ParameterContainer.EndDate),"End Date" }
                };
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // The id is nullable here, as the null check and .Value on the next line show.
                var superTermId = ClientSettings.CurrentSuperTerm.GetOtherOrValue();
                // With no current super term, or if Get returns null, st is null, and both dates
                // below become null through ?. so they start empty. Otherwise they take the super
                // term's BeginDate and EndDate.
                var st = superTermId == null ? null : SuperTerm.App.Get(superTermId.Value);
                return new Dictionary<string, object>()
                {
                    { nameof(ParameterContainer.StartDate), st?.BeginDate },
                    { nameof(ParameterContainer.EndDate), st?.EndDate },

                };
            }
        }

    }
}
