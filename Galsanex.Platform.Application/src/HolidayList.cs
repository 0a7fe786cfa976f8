/*
 * Stores holiday entries, each with a title, a date kept as a string, and a school day type, and
 * keeps them in step with a fixed set of public holidays. ReconcileHolidaysForNextFiveYears walks
 * the current year and the four after it, reads one client boolean setting per holiday, and passes
 * it to ReconcileHoliday. ReconcileHoliday works out the holiday's date, searches existing entries
 * on that date, and then inserts an entry, deletes entries and reverts school days, or re-marks
 * school days as holidays. No state is shared in memory: each query opens its own data context. A
 * pick list, a pre-delete hook and an extended Full view (which adds the school day type's title)
 * complete the type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Web;
using System.Transactions;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application {
/// <summary>
/// Names the nested CascadingDelete class further down, whose OnBeforeDelete runs before a
/// HolidayList is deleted.
/// </summary>
[HolidayList.CascadingDelete]
public class HolidayList : GalsanexPlatformObject<HolidayList, Data.tw_HolidayList> {

        /// <summary>
        /// A fresh Guid is assigned on creation; the key is hidden and disabled, so users never
        /// edit it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Holiday List"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid HolidayListID { get; set; }

        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public string Title { get; set; }

        [NiceName("Description"), Sortable, DataField, DoNotEncode, Searchable, IsTextArea]
        public string Description { get; set; }

        /// <summary>
        /// The date is held as a string, and GetByDate matches it by string equality. Stored values
        /// must therefore use the same ToProperString form that GetByDate builds.
        /// </summary>
        [IsRequired, NiceName("Date"), Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithoutTime), ManagedDate, Searchable]
        public string Date { get; set; }

        /// <summary>
        /// Starts as the empty Guid and must be set before saving; the Full view fills
        /// SchoolDayTypeTitle from the linked SchoolDayType's Title.
        /// </summary>
        [NewValue(NewValue.SpecialValue.EmptyGuid), PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode = PicklistMode.UsePicklistExtension), ForeignKey(typeof(SchoolDayType), "Title", "SchoolDayTypeTitle", "School Day Type"), IsRequired, NiceName("School Day Type"), Sortable, DataField, DoNotEncode]
        public Guid SchoolDayTypeID { get; set; }

        /// <summary>
        /// Created and Modified default to the current time when a new object is made.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithoutTime), NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithoutTime), NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }


public HolidayList() {
}

/// <summary>
/// Wraps a row already loaded from tw_HolidayList, as GetByDate does for each query result.
/// </summary>
public HolidayList(Data.tw_HolidayList obj) : base(obj){}

/// <summary>
/// Returns a new context on every call, with a command timeout of 36000 seconds. The caller owns it
/// and must dispose it.
/// </summary>
public override DataContext GetDataContext() {
    return new Data.PlatformDataContext(GetConnectionString()) {
        CommandTimeout = 36000
    };
}

    /// <summary>
    /// Hides the base member. It builds a throwaway instance only to reach GetDataContext and its
    /// connection string.
    /// </summary>
    protected static new Data.PlatformDataContext NewDataContext {
        get {
            return new HolidayList().GetDataContext() as Data.PlatformDataContext;
        }
    }

/// <summary>
/// Always throws, so any caller that asks this type for a system class id gets an exception instead
/// of a value.
/// </summary>
public override int GetSystemClassId() {
    throw new Exception("The type HolidayList does not have its SystemClassId set!");
}

public override string SecurableName {
    get {
        return "HolidayList";
    }
}

/// <summary>
/// Static CRUD entry points for holiday entries. Search, New, Update and Delete come from the
/// generic base class.
/// </summary>
public class App : GalsanexCrudApplicationLogic<HolidayList, Data.tw_HolidayList, HolidayList.Full, Guid, HolidayList.App> {

        /// <summary>
        /// A null modifier is replaced by a new one. A modifier passed in by the caller is changed
        /// in place: the SchoolDayTypeID filter stays on it after the call.
        /// </summary>
        public static PagedResult<HolidayList.Full> GetBySchoolDayTypeID(Guid SchoolDayTypeID, QueryModifier modifier = null) {
            modifier = modifier ?? new QueryModifier();
            modifier.AddColumnFilter(new ColumnFilter("SchoolDayTypeID", "System.Guid", SchoolDayTypeID.ToString()));
            return HolidayList.App.Search(modifier);
        }

        /// <summary>
        /// Only builds the object with SchoolDayTypeID preset; nothing is saved until Update is
        /// called.
        /// </summary>
        public static HolidayList NewWithSchoolDayTypeID(Guid SchoolDayTypeID) {
            var newobj = HolidayList.App.New(new ParameterDictionary().AddTo("SchoolDayTypeID", SchoolDayTypeID));

            return newobj;
        }

        /// <summary>
        /// Returns the success collection it starts with. Failures inside ReconcileHoliday surface
        /// as thrown exceptions rather than being collected.
        /// </summary>
        public static ValidationResultCollection ReconcileHolidaysForNextFiveYears() {
            var result = ValidationResultCollection.Success;

            var year = DateTime.Now.Year;

            // For current year Y, the loop covers Y through Y+4 and calls ReconcileHoliday once
            // per holiday per year.
            for (var i = year; i < year + 5; ++i) {
                // Disabled holidays are still passed through, so that existing entries for them
                // are removed. Each enum value needs both a branch here and a case in
                // ReconcileHoliday; a value with no branch here is skipped silently.
                foreach (Holidays holiday in Enum.GetValues(typeof(Holidays))) {
                    if (holiday == Holidays.CanadaDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayCanadaDayBool>.GetValue());
                    } else if (holiday == Holidays.Christmas) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayChristmasBool>.GetValue());
                    } else if (holiday == Holidays.CivicHoliday) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayCivicHolidayBool>.GetValue());
                    } else if (holiday == Holidays.ColumbusDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayColumbusDayBool>.GetValue());
                    } else if (holiday == Holidays.FamilyDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayFamilyDayBool>.GetValue());
                    } else if (holiday == Holidays.GoodFriday) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayGoodFridayBool>.GetValue());
                    } else if (holiday == Holidays.IndependenceDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayIndependenceDayBool>.GetValue());
                    } else if (holiday == Holidays.LaborDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayLaborDayBool>.GetValue());
                    } else if (holiday == Holidays.MemorialDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayMemorialDayBool>.GetValue());
                    } else if (holiday == Holidays.MLKDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayMLKBool>.GetValue());
                    } else if (holiday == Holidays.NewYearsDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayNewYearsBool>.GetValue());
                    } else if (holiday == Holidays.Thanksgiving) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayThanksgivingUSABool>.GetValue());
                    } else if (holiday == Holidays.ThanksgivingCAN) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayThanksgivingCANBool>.GetValue());
                    } else if (holiday == Holidays.VeteransDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayVeteransDayBool>.GetValue());
                    } else if (holiday == Holidays.VictoriaDay) {
                        ReconcileHoliday(holiday, i, ClientSettingBase<bool, ClientSettings.HolidayVictoriaDayBool>.GetValue());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Computes the title and date for one holiday and year, then applies one of the three
        /// outcomes described below.
        /// </summary>
        private static void ReconcileHoliday(Holidays Holiday, int Year, bool HolidayIsEnabled) {
            // Stays null only on paths that throw; every other case assigns it, so date.Value
            // below is set.
            DateTime? date = null;
            var title = "";

            switch (Holiday) {
                case Holidays.NewYearsDay:
                    title = "New Year's Day";
                    date = new DateTime(Year, 1, 1);
                    break;
                case Holidays.MLKDay:
                    title = "Martin Luther King Day";
                    // Each floating holiday asks DateTimeHelper.GetDayOfMonth for a day number,
                    // passing the year, the month, a weekday and an ordinal (here Monday and 3 in
                    // January).
                    date = new DateTime(Year, 1, DateTimeHelper.GetDayOfMonth(Year, 1, DayOfWeek.Monday, 3));
                    break;
                case Holidays.MemorialDay:
                    title = "Memorial Day";
                    // Uses GetLastDayOfMonth with Monday rather than an ordinal.
                    date = new DateTime(Year, 5, DateTimeHelper.GetLastDayOfMonth(Year, 5, DayOfWeek.Monday));
                    break;
                case Holidays.IndependenceDay:
                    title = "Independence Day";
                    date = new DateTime(Year, 7, 4);
                    break;
                case Holidays.LaborDay:
                    title = "Labor Day";
                    date = new DateTime(Year, 9, DateTimeHelper.GetDayOfMonth(Year, 9, DayOfWeek.Monday, 1));
                    break;
                case Holidays.ColumbusDay:
                    title = "Columbus Day";
                    date = new DateTime(Year, 10, DateTimeHelper.GetDayOfMonth(Year, 10, DayOfWeek.Monday, 2));
                    break;
                case Holidays.VeteransDay:
                    title = "Veteran's Day";
                    date = new DateTime(Year, 11, 11);
                    break;
                case Holidays.Thanksgiving:
                    title = "Thanksgiving";
                    date = new DateTime(Year, 11, DateTimeHelper.GetDayOfMonth(Year, 11, DayOfWeek.Thursday, 4));
                    break;
                case Holidays.Christmas:
                    title = "Christmas";
                    date = new DateTime(Year, 12, 25);
                    break;
                case Holidays.CanadaDay:
                    title = "Canada Day";
                    date = new DateTime(Year, 7, 1);
                    break;
                case Holidays.CivicHoliday:
                    title = "Civic Holiday";
                    date = new DateTime(Year, 8, DateTimeHelper.GetDayOfMonth(Year, 8, DayOfWeek.Monday, 1));
                    break;
                case Holidays.FamilyDay:
                    title = "Family Day";
                    date = new DateTime(Year, 2, DateTimeHelper.GetDayOfMonth(Year, 2, DayOfWeek.Monday, 3));
                    break;
                case Holidays.GoodFriday:
                    title = "Good Friday";
                    // Two days before Easter Sunday, which EasterSunday computes.
                    date = EasterSunday(Year).AddDays(-2);
                    break;
                // Shares the title "Thanksgiving" with the November entry, so title-based deletion
                // cannot tell the two apart. It is also computed with the same arguments as
                // Columbus Day, so both can sit on one date; disabling one then leaves school days
                // marked for the other.
                case Holidays.ThanksgivingCAN:
                    title = "Thanksgiving";
                    date = new DateTime(Year, 10, DateTimeHelper.GetDayOfMonth(Year, 10, DayOfWeek.Monday, 2));
                    break;
                case Holidays.VictoriaDay:
                    title = "Victoria Day";
                    {
                        var week_day = new DateTime(Year, 5, 25).DayOfWeek;
                        var day = 0;

                        switch (week_day) {
                            case DayOfWeek.Tuesday:
                                day = 24;
                                break;
                            case DayOfWeek.Wednesday:
                                day = 23;
                                break;
                            case DayOfWeek.Thursday:
                                day = 22;
                                break;
                            case DayOfWeek.Friday:
                                day = 21;
                                break;
                            case DayOfWeek.Saturday:
                                day = 20;
                                break;
                            case DayOfWeek.Sunday:
                                day = 19;
                                break;
                            case DayOfWeek.Monday:
                                day = 18;
                                break;
                            // All seven weekdays have a case above, so this branch is not reached.
                            default:
                                throw new Exception("Trouble calculating Victoria Day");
                        }

                        date = new DateTime(Year, 5, day);
                    }
                    break;
                default:
                    // A holiday value without a case here throws before any database work is done.
                    throw new Exception("Unknown holiday provided!");
            }

            // Looked up (or created) on every call; its ID marks both holiday entries and holiday
            // school days.
            var type = SchoolDayType.App.GetOrCreateHolidayType();

            var modifier = new QueryModifier();

            // ToShortDateString uses the current culture's short date format for the filter value.
            modifier.AddColumnFilter(new ColumnFilter("Date", "System.DateTime", date.Value.ToShortDateString()));

            // The match is by date alone, whatever the title. So an enabled holiday whose date
            // already holds a different entry is not inserted; only the school days are re-marked.
            var results = HolidayList.App.Search(modifier);

            // There are three outcomes. With nothing on the date and the holiday enabled, an entry
            // is inserted. With something on the date and the holiday disabled, entries on that
            // date with this title are removed and, when no other entry remains, holiday-typed
            // school days are reverted. With something on
            // the date and the holiday enabled, all school days of that date are re-marked as
            // holidays.
            if (results == null || results.TotalRecords == 0) {
                // A disabled holiday with nothing on its date needs no action.
                if (HolidayIsEnabled) {
                    var new_obj = HolidayList.App.New();

                    new_obj.Date = date.ToProperString();
                    new_obj.Title = title;
                    new_obj.SchoolDayTypeID = type.SchoolDayTypeID;

                    // Update performs the insert. The first error message from a failed save is
                    // rethrown as an exception.
                    var insert_result = HolidayList.App.Update(new_obj);

                    if (!insert_result.WasSuccessful) {
                        throw new Exception(insert_result.ExceptionsWarningsAndFatals[0].Message);
                    }
                }
            } else if (results != null && results.TotalRecords > 0 && !HolidayIsEnabled) {
                // Only entries with this title are deleted; other holidays on the date are kept.
                var all = HolidayList.App.GetByDate(date.GetValueOrDefault());
                // Titles are compared exactly and case-sensitively.
                var list = all.Where(x => x.Title == title).ToList();

                if (list.Count == 0) return;

                // School days of the holiday type are picked out here, before the deletions, and
                // reverted further down only if no other entry remains.
                var school_days = SchoolDay.App.GetByDate(date.GetValueOrDefault()).Where(x => x.SchoolDayTypeID == type.SchoolDayTypeID);

                var regular_type = SchoolDayType.App.GetOrCreateRegularType();

                foreach (var to_delete in list) {
                    var result = HolidayList.App.Delete(to_delete, true);

                    if (!result.WasSuccessful) throw new Exception(result.ExceptionsWarningsAndFatals[0].Message);
                }

                // Another holiday still on this date keeps its school days marked.
                if (all.Count > list.Count) return;

                // Each day is moved back to the regular type. Its note is cleared only if it still
                // equals this holiday's title. Update results are not checked, so a failed save
                // neither stops the loop nor raises an exception.
                foreach (var day in school_days) {
                    day.SchoolDayTypeID = regular_type.SchoolDayTypeID;

                    if (day.Note == title) day.Note = "";

                    var result = SchoolDay.App.Update(day);
                }
            } else if (results != null && results.TotalRecords > 0 && HolidayIsEnabled) {
                // Takes every school day on the date, whatever its current type, and overwrites
                // its note with this title.
                var school_days = SchoolDay.App.GetByDate(date.GetValueOrDefault());

                foreach (var day in school_days) {
                    day.SchoolDayTypeID = type.SchoolDayTypeID;

                    day.Note = title;

                    var result = SchoolDay.App.Update(day);
                }
            }
        }

        /// <summary>
        /// Computes Gregorian Easter with integer arithmetic: g is the year's place in a 19-year
        /// cycle, c is the century, h locates the paschal full moon, and i is h adjusted. The day
        /// is counted from March and moved into April when it passes 31, giving a result between
        /// March 22 and April 25.
        /// </summary>
        public static DateTime EasterSunday(int year) {
            int day = 0;
            int month = 0;

            int g = year % 19;
            int c = year / 100;
            int h = (c - c / 4 - (8 * c + 13) / 25 + 19 * g + 15) % 30;
            // For h below 28, i equals h. For h = 29, i is 28. For h = 28, i stays 28 when g is 10
            // or less and becomes 27 when g is 11 or more.
            int i = h - (h / 28) * (1 - (h / 28) * (29 / (h + 1)) * ((21 - g) / 11));

            // Subtracts a weekday term so that the result lands on a Sunday; adding 28 makes it a
            // day number in March.
            day = i - ((year + (year / 4) + i + 2 - c + (c / 4)) % 7) + 28;
            month = 3;

            // Example: a day number of 35 becomes month 4, day 4.
            if (day > 31) {
                month++;
                day -= 31;
            }

            return new DateTime(year, month, day);
        }

        /// <summary>
        /// The date is normalised to the start of the day and turned into the same string form used
        /// for storage. ToList runs the query before the using block disposes the context; a
        /// deferred query would run against a disposed context.
        /// </summary>
        public static List<HolidayList> GetByDate(DateTime Date) {
            string date = Date.MakeStartDate().ToProperString();

            using (var ctx = NewDataContext) {
                var q = from hl in ctx.tw_HolidayLists
                        where hl.Date == date
                        orderby hl.Date descending
                        select new HolidayList(hl);

                return q.ToList();
            }
        }

        /// <summary>
        /// The declaration order sets the order in which the yearly loop processes holidays.
        /// </summary>
        public enum Holidays {
            NewYearsDay,
            MLKDay,
            MemorialDay,
            IndependenceDay,
            LaborDay,
            ColumbusDay,
            VeteransDay,
            Thanksgiving,
            Christmas,
            CanadaDay,
            CivicHoliday,
            FamilyDay,
            GoodFriday,
            ThanksgivingCAN,
            VictoriaDay
        }

}

public class SystemFilters {

}

/// <summary>
/// Objects that are not a HolidayList pass with success. A confirmation message is added only when
/// dependent_objects is non-empty, and ts.Complete is called only while the result is still
/// successful.
/// </summary>
public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {

        public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
            var result = ValidationResultCollection.Success;

            var item = to_delete as HolidayList;

            if (item == null) return result;

            using (var ts = TransactionHelper.NewReadCommitted()) {
                var dependent_objects = "";

                if (!string.IsNullOrEmpty(dependent_objects)) {
                    if (result.WasSuccessful)
                        result.AddResult(new ValidationResult() {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + dependent_objects
                        });
                }

                if (result.WasSuccessful)
                    ts.Complete();

                return result;
            }
        }

}

/// <summary>
/// Sets the XML type name and namespace used when Full objects are serialized.
/// </summary>
[XmlType("HolidayListFull", Namespace="https://schemas.school-records.example/schemas/HolidayListFull")]
public class Full : HolidayList, IExtend<HolidayList, HolidayList.Full> {

        public Full() {
        }

        /// <summary>
        /// Fills this instance from the given object(s) through ApplicationCommon.Apply.
        /// </summary>
        public Full(object obj) {
            ApplicationCommon.Apply(this, new object[] { obj });
        }

        public Full(object[] args) {
            ApplicationCommon.Apply(this, args);
        }

        [DataField, NiceName("School Day Type")]
        public string SchoolDayTypeTitle { get; set; }
}

/// <summary>
/// Lists holiday entries sorted by Title, with the title as label and the ID string as value. An
/// empty or null search result yields a single "None to display" item whose value is null.
/// </summary>
public class HolidayListPickList: PickList {

    public override List<PickListItem> GetItems(object key) {
        List<PickListItem> retval = new List<PickListItem>();
        QueryModifier mod = QueryModifier.EnsureDefaultSorting(null, "Title");

        PagedResult<HolidayList.Full> results = null;

        var process_results = true;

        // Any key that is not a ParameterDictionary, including null, becomes an empty dictionary,
        // so parms is never null here.
        ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

        // A HolidayListID entry narrows the search; a null value for it is ignored.
        if (parms != null && parms.ContainsKey("HolidayListID")) {
            var item = parms["HolidayListID"];

            if (item != null)
                mod.AddSearch("HolidayListID", item.ToString());
        }

        if (process_results)
            results = HolidayList.App.Search(mod);

        if (results == null || results.TotalRecords == 0) {
            return new List<PickListItem> { new PickListItem("None to display", null) };
        } else {
            foreach (HolidayList.Full r in results)
                retval.Add(new PickListItem(Convert.ToString(r.Title), Convert.ToString(r.HolidayListID)));

            return retval;
        }
    }

    // this is the type that this pick list operates on
    public override Type OperatingOnType {
        get {
            return typeof(HolidayList);
        }
        // Assignments are ignored; the getter always returns HolidayList.
        set {
        }
    }

    // this is the type that contains the exposable search object that allows the caller to find HolidayLists in some fashion
    public override Type FinderType {
        // Points callers to HolidayListView as the search object for finding entries.
        get {
            return typeof(Views.HolidayListView);
        }
    }

}

}
}
