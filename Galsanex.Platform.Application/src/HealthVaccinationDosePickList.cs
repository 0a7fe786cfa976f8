/*
 * Builds dose-number choices for one vaccination on a health record. When all three ids are given,
 * it offers each dose from 1 to the vaccination's RequiredDoses that has no record yet for that
 * health info and vaccination. It then adds the dose of the record being edited. Otherwise it
 * falls back to a fixed list from 1 to 10. NextDose uses the same gap search but returns only the
 * lowest missing dose number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class HealthVaccinationDosePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> toReturn = new List<PickListItem> { };

            ParameterDictionary Params = key as ParameterDictionary ?? new ParameterDictionary();

            Guid? HealthInfoID = Params.GetValueOr<Guid?>("HealthInfoID", null);
            Guid? HealthVaccinationJoinHealthInfoID = Params.GetValueOr<Guid?>("HealthVaccinationJoinHealthInfoID", null);
            Guid? HealthVaccinationID = Params.GetValueOr<Guid?>("HealthVaccinationID", null);

            // The fixed list is used unless all three ids are present, so a missing join id alone
            // is enough to trigger it.
            if (!(HealthInfoID.HasValue && HealthVaccinationID.HasValue) || !(HealthVaccinationJoinHealthInfoID.HasValue))
            {
                return new List<PickListItem> { new PickListItem("1", "1"), new PickListItem("2", "2"), new PickListItem("3", "3"), new PickListItem("4", "4"), new PickListItem("5", "5"), new PickListItem("6", "6"), new PickListItem("7", "7"), new PickListItem("8", "8"), new PickListItem("9", "9"), new PickListItem("10", "10") };

            }

            HealthInfo hi = HealthInfo.App.Get(HealthInfoID.Value);

            HealthVaccination hv = HealthVaccination.App.Get(HealthVaccinationID.Value);
            HealthVaccinationJoinHealthInfo hvjhi = HealthVaccinationJoinHealthInfo.App.Get(HealthVaccinationJoinHealthInfoID.Value);

            QueryModifier qmfilterIn = new QueryModifier();
            // The column filter narrows the health info's join records to this vaccination only.
            qmfilterIn.AddColumnFilter(new ColumnFilter("HealthVaccinationID", "System.Guid", HealthVaccinationID.Value.ToString()));

            // grab the vaccination
            List<HealthVaccinationJoinHealthInfo.Full> myHVJHIs = HealthVaccinationJoinHealthInfo.App.GetByHealthInfoID(HealthInfoID.Value, qmfilterIn).ToList();

            // Example: with RequiredDoses 3 and recorded doses 1 and 3, only "2" is added here.
            // Doses above RequiredDoses are never offered.
            for (int i = 1; i <= hv.RequiredDoses; i++)
            {
                if (!myHVJHIs.Select(x => x.DoseInt).Contains(i))
                    toReturn.Add(new PickListItem(i.ToString(), i.ToString()));
            }

            // add the dose of the current record
            if (hvjhi != null) toReturn.Add(new PickListItem(hvjhi.DoseInt.ToString(), hvjhi.DoseInt.ToString()));

            // This runs only when there are no gaps and no current record was found.
            if (toReturn.Count == 0)
            {
                return new List<PickListItem> { new PickListItem("All required doses for this vaccination have been added", null) };
            }

            return toReturn;
        }

        /// <summary>
        /// The next dose to be given for this vaccination info item. If -1, that means that the max is already reached.
        /// </summary>
        /// <param name="HealthInfoID"></param>
        /// <param name="HealthVaccinationID"></param>
        /// <returns></returns>
        public static int NextDose(Guid HealthInfoID, Guid HealthVaccinationID)
        {
                        QueryModifier qmfilterIn = new QueryModifier();
            // The same vaccination filter as in GetItems, so only this vaccination's doses count.
            qmfilterIn.AddColumnFilter(new ColumnFilter("HealthVaccinationID", "System.Guid", HealthVaccinationID.ToString()));

            // grab the vaccination
            List<HealthVaccinationJoinHealthInfo.Full> myHVJHIs = HealthVaccinationJoinHealthInfo.App.GetByHealthInfoID(HealthInfoID, qmfilterIn).ToList();

            // grab the vaccination definition
            HealthVaccination department = HealthVaccination.App.Get(HealthVaccinationID);

            // Example: with RequiredDoses 3 and recorded doses 1 and 2, this returns 3.
            for (int i = 1; i <= department.RequiredDoses; i++)
            {
                if (!myHVJHIs.Select(x => x.DoseInt).Contains(i))
                {
                    return i;
                }
            }
            // Reached when every dose from 1 to RequiredDoses is recorded, or when RequiredDoses
            // is below 1.
            return -1;
        }
    }
}
