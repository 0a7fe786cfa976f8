/*
 * Turns a view's grid query into exportable rows. Run reads the query modifier, or the older
 * jsgrid "Modifiers" configuration, adds a default sort, clears paging through FixupForDatasources
 * and resolves any bulk selection into GUIDs. It then calls GetRawData, maps each Traw onto a new
 * Tthis through the name pairs from GetTransforms, and passes the list through PostProcessing.
 * RunToDictionaries, RunToCSV, RunToStringArray and RunToObjectArray all start from Run; the three
 * array-style exports build a header row from the export maps and then one row per record, filled
 * from Tthis properties, metadata values or, in the CSV export only, form answers. Subclasses
 * supply the view type, IDs, title and metadata parent property, and override the virtual hooks to
 * widen what is exported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Lets callers run and export a datasource without knowing its row types; the base class below
    /// implements every member on top of its typed Run.
    /// </summary>
    public interface IGalsanexDatasource
    {
        List<ParameterDictionary> RunToDictionaries(ParameterDictionary Parameters);
        /// <summary>
        /// In the base class, a null SelectedIDs lets Run fall back to a bulk selection named
        /// inside Parameters.
        /// </summary>
        List<ParameterDictionary> RunToDictionaries(ParameterDictionary Parameters, List<Guid> SelectedIDs);
        /// <summary>
        /// In the base class, a null Maps exports every column reported for the datasource, in that
        /// order.
        /// </summary>
        string RunToCSV(ParameterDictionary Parameters,List<ExportMapColumn> Maps);
        string[][] RunToStringArray(ParameterDictionary Parameters, List<ExportMapColumn> Maps);
        object[][] RunToObjectArray(ParameterDictionary Parameters, List<ExportMapColumn> Maps);
        /// <summary>
        /// The returned type is instantiated and used as a ViewConfiguration, so it needs a public
        /// parameterless constructor.
        /// </summary>
        Type ViewName();
        Guid DatasourceID();
        string DatasourceTitle();
        /// <summary>
        /// The base class exports read only the keys (system class IDs) of this dictionary; the
        /// property-name values are not used there.
        /// </summary>
        Dictionary<int, string> GetExplicitMetaDataParentSystemClassIDAndPropertyNames();
        [DoNotExport]
        string ExplicitMetaDataListPropertyName { get; set; }
        int SystemClassID();
        List<int> GetExplicitMPFSystemClassIDs();
        [DoNotExport]
        string ExplicitInstanceDataListPropertyName { get; set; }
        string MetaDataParentPropertyName();
        bool DontGetMetaDataForMe();
    }

    /// <summary>
    /// Typed counterpart of the run methods; the base class passes its own Tthis here, so Run
    /// returns the mapped row objects.
    /// </summary>
    public interface IGalsanexDatasourceRun<This>
    {
        List<This> Run(ParameterDictionary Parameters);
        List<This> Run(ParameterDictionary Parameters, List<Guid> SelectedIDs);
    }

    /// <summary>
    /// T only supplies the system class ID through a fresh instance; Traw is the shape rows are
    /// read into from the view, and Tthis the shape they are mapped onto and exported from. All
    /// three are created with Activator, so each needs a public parameterless constructor.
    /// </summary>
    public abstract class GalsanexDatasourceBase<T, Traw, Tthis> : IGalsanexDatasource, IGalsanexDatasourceRun<Tthis> where T : IGalsanexPlatformObject
    {
        /// <summary>
        /// The modifier may be null when the parameters carry none. Selected is null unless the
        /// caller passed IDs or a bulk selection was found. Returning null makes Run return null,
        /// which the exports treat as no rows. Unless overridden, the rows are the view's grid rows:
        /// its GRID state method runs with the parameters and the modifier, each row is copied by
        /// property name into a Traw, and a selection keeps the rows whose
        /// MetaDataParentPropertyName value is selected.
        /// </summary>
        public virtual List<Traw> GetRawData(ParameterDictionary Parameters,QueryModifier modifier, List<Guid> Selected)
        {
            // ViewName must name a ViewConfiguration type; any other type leaves vc null and the
            // GetActionable call below throws.
            ViewConfiguration vc = Activator.CreateInstance(ViewName()) as ViewConfiguration;
            // The modifier goes into a new dictionary built from Parameters, so AddQueryModifiers
            // is not called on the caller's dictionary.
            var parameters = new ParameterDictionary(Parameters);
            if (modifier != null)
                parameters.AddQueryModifiers(modifier);
            // Rows come from the view's actionable registered under "GRID", invoked with the
            // extended parameters.
            object result = vc.GetActionable("GRID").Method.Invoke(parameters);
            // A paged result is unwrapped through GetData; any other enumerable is used as is, and
            // anything else yields null, which Run passes on unchanged.
            System.Collections.IEnumerable rows = result is IPagedResult ? ((IPagedResult)result).GetData() : result as System.Collections.IEnumerable;
            if (rows == null)
                return null;

            // The selection key is read from Traw, not from the view row; if the name is empty or
            // Traw has no such property, key is null, Selected is ignored and every row is kept.
            PropertyInfo key = string.IsNullOrEmpty(MetaDataParentPropertyName()) ? null : typeof(Traw).GetProperty(MetaDataParentPropertyName());
            var list = new List<Traw>();
            foreach (object row in rows)
            {
                Traw raw;
                // Rows already of type Traw are reused; any other row is copied into a new Traw by
                // CopyProperties.
                if (row is Traw)
                    raw = (Traw)row;
                else
                {
                    raw = Activator.CreateInstance<Traw>();
                    raw.CopyProperties(row);
                }
                // A key that is null or not a Guid counts as Guid.Empty, so such a row survives
                // only when Guid.Empty is in Selected, which Run produces when a bulk item lacks
                // its key. Example: Selected = {A}; a row keyed B is skipped, a row keyed A is
                // kept.
                if (Selected != null && key != null && !Selected.Contains((key.GetValue(raw) as Guid?) ?? Guid.Empty))
                    continue;
                list.Add(raw);
            }
            return list;
        }
        /// <summary>
        /// Type of the ViewConfiguration whose GRID method supplies the rows and whose layouts
        /// FixupForDatasources consults.
        /// </summary>
        public abstract Type ViewName();
        public abstract Guid DatasourceID();
        public abstract string DatasourceTitle();
        /// <summary>
        /// Names the Guid property used as the selection key on Traw in GetRawData and as the
        /// metadata parent ID read from each record in the exports; an empty name turns both off.
        /// </summary>
        public abstract string MetaDataParentPropertyName();

        /// <summary>
        /// Names a layout of the view passed to AdjustSearches; null or empty means no layout is
        /// looked up.
        /// </summary>
        public virtual string LayoutCommand()
        {
            return null;
        }

        /// <summary>
        /// When true and ExplicitMetaDataListPropertyName names an existing property, the exports
        /// use only each record's own metadata list and skip loading metadata for the system class.
        /// </summary>
        public virtual bool DontGetMetaDataForMe()
        {
            return false;
        }

        /// <summary>
        /// Null or empty makes the exports take metadata keys from this datasource's own
        /// SystemClassID; otherwise the keys of every listed system class ID are merged without
        /// duplicates.
        /// </summary>
        public virtual Dictionary<int,string> GetExplicitMetaDataParentSystemClassIDAndPropertyNames()
        {
            return null;
        }

        /// <summary>
        /// Override to reject parameters; the default reports success.
        /// </summary>
        public virtual ValidationResultCollection Validate(ParameterDictionary parameters)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Names the property holding a record's List&lt;MetaDataValue&gt;. The exports look it up
        /// on this datasource's runtime type and read it from each Tthis record, and MapTo copies
        /// it by name from Traw to Tthis. The default is null and its setter discards values, so an
        /// override has to provide its own storage.
        /// </summary>
        [DoNotExport]
        public virtual string ExplicitMetaDataListPropertyName { get { return null; } set { } }

        /// <summary>
        /// Builds a throwaway T only to ask for its system class ID; each call makes a new
        /// instance.
        /// </summary>
        public int SystemClassID()
        {
            return (Activator.CreateInstance(typeof(T)) as IGalsanexPlatformObject).GetSystemClassId();
        }

        /// <summary>
        /// Form system class IDs whose page items may become CSV columns; null or empty adds none.
        /// </summary>
        public virtual List<int> GetExplicitMPFSystemClassIDs()
        {
            return null;
        }

        /// <summary>
        /// Names the property holding a record's List&lt;MultiPartFormInstanceData.Full&gt;;
        /// RunToCSV reads form answers from it and MapTo copies it from Traw to Tthis. Like the
        /// metadata list name, it defaults to null with a setter that discards values.
        /// </summary>
        [DoNotExport]
        public virtual string ExplicitInstanceDataListPropertyName { get { return null; } set { } }

        /// <summary>
        /// Applied only when a query modifier exists and has no sorts of its own.
        /// </summary>
        /// <summary>
        /// Runs over the mapped rows before Run returns them; by default they pass unchanged.
        /// </summary>
        public virtual List<Tthis> PostProcessing(List<Tthis> Datasource)
        {
            return Datasource;
        }

        /// <summary>
        /// Null keeps whatever order the view gives. A non-null result replaces Sorts with a
        /// one-item list, and only when Run has a modifier without sorts; with no modifier at all
        /// it is never applied.
        /// </summary>
        public virtual SortBy SortIfNone()
        {
            return null;
        }

        public List<ParameterDictionary> RunToDictionaries(ParameterDictionary Parameters, List<Guid> SelectedIDs)
        {
            var list = Run(Parameters, SelectedIDs);
            // A null result from Run becomes an empty list here, unlike Run itself; each row is
            // wrapped by the ParameterDictionary constructor.
            return list == null ? new List<ParameterDictionary>() : list.Select(x => new ParameterDictionary(x)).ToList();
        }

        public List<ParameterDictionary> RunToDictionaries(ParameterDictionary Parameters)
        {
            return this.RunToDictionaries(Parameters, null);
        }

        /// <summary>
        /// Passing null SelectedIDs lets Run look for a bulk selection inside Parameters.
        /// </summary>
        public List<Tthis> Run(ParameterDictionary Parameters)
        {
            return Run(Parameters, null);
        }

        public List<Tthis> Run(ParameterDictionary Parameters, List<Guid> SelectedIDs)
        {
            // Null parameters become an empty dictionary, so neither a modifier nor a bulk
            // selection is found.
            Parameters = Parameters ?? new ParameterDictionary();
            QueryModifier modifier = Parameters.GetQueryModifiers();

            if (modifier == null)
            {
                // check for old style used by jsgrid
                QueryModifierConfiguration jsGridConfig = Parameters.GetValueOr("Modifiers",(QueryModifierConfiguration)null);
                if (jsGridConfig != null)
                {
                    // The jsgrid configuration is consulted only when the newer modifier form is
                    // absent from Parameters.
                    modifier = jsGridConfig.GetModifierTokenFrom();
                }
            }

            if (modifier != null)
            {
                // A sort requested by the caller always wins; SortIfNone only fills the gap.
                if (!modifier.HasSorts)
                {
                    var sortIfNone = SortIfNone();
                    if (sortIfNone != null)
                        modifier.Sorts = new List<SortBy>() { sortIfNone };
                }
                // Runs only for a non-null modifier; it keeps the ALL search, lets AdjustSearches
                // rework the rest against the view and layout, and drops paging.
                modifier = FixupForDatasources(modifier, ViewName(), LayoutCommand());
            }
            List<Guid> guids = SelectedIDs;
            // Explicit SelectedIDs take precedence; the bulk lookup runs only when the caller
            // passed null. An empty list is kept as is and, once a key property exists, selects no
            // rows.
            if (SelectedIDs == null)
            {
                //Check Bulk ID's? (ActionRequests, give namevalues to PropertyNameOfViewLinkForBulkActionSelections, which is the LinkID for the selected items from the bulk action row,
                // and PropertyNameOfTargetPrimaryKeyForBulkACtions, which is the property of the object that holds the primary key (which is named in view, not linked in view, but assumed identical names) that was selected.
                string propertyNameOfSelectedItems = Parameters.GetValueOr("PropertyNameOfViewLinkForBulkActionSelections", (string)null);
                string propertyNameOfTargetPrimaryKeyForBulkActions = Parameters.GetValueOr("PropertyNameOfTargetPrimaryKeyForBulkACtions", (string)null);
                // Both names must be non-empty: the first names the parameter holding the selected
                // items, the second the key read from each item. Example:
                // {"PropertyNameOfViewLinkForBulkActionSelections":"Picked",
                // "PropertyNameOfTargetPrimaryKeyForBulkACtions":"OrderID", "Picked": [
                // {"OrderID": g1}, {"OrderID": g2} ]} yields guids = [g1, g2].
                if (!string.IsNullOrEmpty(propertyNameOfSelectedItems) && !string.IsNullOrEmpty(propertyNameOfTargetPrimaryKeyForBulkActions))
                {
                    if (Parameters.ContainsKey(propertyNameOfSelectedItems))
                    {
                        object boxed = Parameters[propertyNameOfSelectedItems];

                        //Get to the array first.
                        var arrayList = boxed as System.Collections.ArrayList;
                        object[] arrayListToArray = (arrayList == null ? (object[])null : arrayList.ToArray());
                        object[] array = boxed as object[];
                        // An ArrayList is tried first, then object[]; any other container leaves
                        // selectedItems null, so guids stays null and no selection is applied.
                        object[] selectedItems = arrayListToArray ?? array;
                        if (selectedItems != null)
                        {
                            guids = new List<Guid>();
                            string ppk = propertyNameOfTargetPrimaryKeyForBulkActions;
                            foreach (object item in selectedItems)
                            {
                                // Starts as Guid.Empty, so an item without the key still adds
                                // Guid.Empty instead of being skipped.
                                Guid theGuid = Guid.Empty;

                                //Selected items may be object[], where [0] is the guids, or may be object[][], where [i][0] is the guids
                                //In either case, must check for Dictionary<string,object> first
                                Dictionary<string, object> dict = item as Dictionary<string, object>;
                                // Dictionary items are read by key and coerced to Guid; any other
                                // item goes through the GetValue helper with the key name.
                                if (dict != null)
                                {
                                    if (dict.ContainsKey(ppk))
                                        theGuid = (Guid)CoerceData.Coerce(typeof(Guid), dict[ppk], ppk);
                                }
                                else
                                    theGuid = item.GetValue<Guid>(ppk);

                                // Duplicates are not removed; the Contains check in GetRawData
                                // treats repeats like one entry.
                                guids.Add(theGuid);
                            }
                            // With a bulk selection, searches, paging and column filters are
                            // cleared so the query cannot leave out selected rows and the GUID
                            // filter in GetRawData decides alone; sorts stay.
                            if (modifier != null)
                            {
                                modifier.Searches = null;
                                modifier.Paging = null;
                                modifier.ColumnFilters = null;
                            }
                        }
                    }
                }
            }

            // A null from GetRawData stays null; otherwise the rows are mapped to Tthis and then
            // passed through PostProcessing.
            var list = GetRawData(Parameters,modifier, guids);
            return list == null ? null : PostProcessing(MapTo(list));
        }

        /// <summary>
        /// Builds a fresh configuration carrying only the first search on "ALL", if any, and hands
        /// it with the modifier, the view and the optional layout to
        /// ActionRequestConfiguration.AdjustSearches, whose returned modifier replaces the input.
        /// Paging is then cleared on that result. A null modifier returns null, though Run calls
        /// this only with a non-null one.
        /// </summary>
        private QueryModifier FixupForDatasources(QueryModifier modifier, Type ViewName,string LayoutCommand)
        {
            if (modifier == null)
                return null;

            //Remove any search parameters on properties that are ignored.
            var config = new QueryModifierConfiguration();

            // Only an ALL search is copied into config, and only the first one found; searches on
            // single properties are not copied.
            if (modifier.HasSearches)
            {
                var allSearch = modifier.Searches.Where(x => x.PropertyName == "ALL").FirstOrDefault();
                if (allSearch != null)
                    config.Search = new Dictionary<string, object>() { { "ALL", allSearch.Value } };
            }

            ViewConfiguration vc = Activator.CreateInstance(ViewName) as ViewConfiguration;
            LayoutConfiguration vcLayout = string.IsNullOrEmpty(LayoutCommand) ? null : vc.GetLayout(LayoutCommand);

            modifier = ActionRequestConfiguration.AdjustSearches(config, modifier, vc, vcLayout);
            // Cleared after AdjustSearches, so the modifier actually returned carries no paging.
            modifier.Paging = null;
            return modifier;
        }
        
        /// <summary>
        /// Produces one CSV page: a header row from the maps, then one row per record from Run. A
        /// cell is filled from a Tthis column, else from the record's own metadata list, else from
        /// system-class metadata matched through MetaDataParentPropertyName; a form answer from the
        /// record's instance data, when present, then overrides it. Decimal money and percentage
        /// columns are formatted to two places.
        /// </summary>
        public string RunToCSV(ParameterDictionary Parameters, List<ExportMapColumn> Maps)
        {
            // Get the list of properties supported, which will be used if the caller didn't specify any Maps.
            var properties = DatasourceHelper.GetColumnsFor(this, Maps);
            // A null Maps becomes one map per column from GetColumnsFor with TargetName unset, so
            // headers fall back to NiceName or the property name.
            if (Maps == null) Maps = properties.Select(x => new ExportMapColumn() { SourceName = x.Name }).ToList();

            
            // Formatting follows the IsMoney and IsPercentage attributes on the column property; a
            // column carrying both gets both steps, percentage last.
            IEnumerable<string> moneyColumns = properties.Where(x => x.HasCustomAttribute(typeof(Common.Lib.IsMoney))).Select(x => x.Name);
            IEnumerable<string> percentageColumns = properties.Where(x => x.HasCustomAttribute(typeof(Common.Lib.IsPercentage))).Select(x => x.Name);

            // Support MetaData columns if the rawdata had a meta data list which is also reflected in maps. Also, specific to the parentsystemclass if there is one.
            var additionalMetaDataParents = GetExplicitMetaDataParentSystemClassIDAndPropertyNames();
            List<string> meta_keys = new List<string>();
            // Keys from several system class IDs are merged without duplicates; e.g. class 5
            // giving {Color, Size} and class 7 giving {Size, Weight} yields {Color, Size, Weight}.
            if (additionalMetaDataParents != null && additionalMetaDataParents.Count > 0)
            {
                foreach (var additionalMetaDataParent in additionalMetaDataParents)
                {
                    var locals = MetaDataValue.App.GetUniqueKeysForSystemClassID(additionalMetaDataParent.Key);
                    foreach (var local in locals)
                    {
                        if (!meta_keys.Contains(local))
                            meta_keys.Add(local);
                    }

                    //Don't get source values ... only use passed in meta data.
                }
            }
            else
            {
                // With no explicit parents the keys come from this datasource's own system class,
                // and the list is used as returned, which may be null.
                meta_keys = MetaDataValue.App.GetUniqueKeysForSystemClassID(this.SystemClassID());
            }
            var property = !string.IsNullOrEmpty(ExplicitMetaDataListPropertyName) ? this.GetType().GetProperty(ExplicitMetaDataListPropertyName) : null;
            // When justPassedIn is true, metadata comes only from each record's own list, so
            // neither the system-class metadata nor the indexer is loaded.
            bool justPassedIn = this.DontGetMetaDataForMe() && property != null;

            var mdMaps = (meta_keys != null && meta_keys.Count > 0) ? Maps.Where(x => meta_keys.Contains(x.SourceName)) : null;
            // True when some map names a known metadata key, or always under justPassedIn.
            bool needMetaData = justPassedIn || (mdMaps != null && mdMaps.Count() > 0);
            // All metadata for this system class is loaded once per export and then filtered per
            // cell by parent ID and key.
            var mdAll = (!justPassedIn && needMetaData) ? MetaDataValue.App.GetByParentSystemClassID(this.SystemClassID(), null) : null;
            // The indexer is looked up on this datasource's runtime type and read from each
            // record, the same way as the metadata list property.
            var indexer = (!justPassedIn && needMetaData && !string.IsNullOrEmpty(this.MetaDataParentPropertyName())) ? this.GetType().GetProperty(this.MetaDataParentPropertyName()) : null;

            var additionalMPFSystemClassIDs = GetExplicitMPFSystemClassIDs();
            List<string> page_item_ids = new List<string>();
            if (additionalMPFSystemClassIDs != null && additionalMPFSystemClassIDs.Count > 0)
            {
                foreach (var systemClassID in additionalMPFSystemClassIDs)
                {
                    var instanceData = MultiPartFormPageItem.App.GetForMultiPartFormSystemClassID(systemClassID);
                    foreach (var item in instanceData)
                    {
                        if (!instanceData.Contains(item))
                            page_item_ids.Add(item.MultiPartFormPageItemID.ToString());
                    }
                }
            }

            // When an instance-data list property is named, each record's form answers can fill
            // cells whose SourceName equals a form page item ID string.
            var propertyMPFInstanceData = !string.IsNullOrEmpty(ExplicitInstanceDataListPropertyName) ? this.GetType().GetProperty(ExplicitInstanceDataListPropertyName) : null;
            var mpfMaps = (page_item_ids != null && page_item_ids.Count > 0) ? Maps.Where(x => page_item_ids.Contains(x.SourceName)) : null;
            bool needMPFInstanceData = mpfMaps != null && mpfMaps.Count() > 0;
            


            // Run is called without SelectedIDs, so only a bulk selection inside Parameters can
            // narrow the rows.
            var All = this.Run(Parameters);

            List<string[]> CSVLines = new List<string[]>();

            // Add the header.
            var x1 = Maps.Select(x=>
                {
                    // A column backed by a property takes TargetName, or, when that is null or
                    // empty, the NiceName text, or else SourceName. Any other column whose
                    // SourceName parses as the Guid of an existing form page item takes that
                    // item's Title even if TargetName is set; the rest use TargetName unless it is
                    // null, so an empty TargetName gives an empty header.
                    var p = properties.Where(prop => prop.Name == x.SourceName).FirstOrDefault();
                    if (p != null)
                    {
                        string theTitle = x.TargetName;
                        if (string.IsNullOrEmpty(theTitle))
                        {
                            NiceNameAttribute nice = p.GetCustomAttribute<NiceNameAttribute>();
                            if (nice != null)
                                return nice.Text;

                            theTitle = x.SourceName;
                        }

                        return theTitle;
                    }
                    else
                    {
                        //Explicit ExplicitInstanceDataListPropertyName added names to the exported columns.
                        //Those MPFPageItem names have not been resolved yet. We'll resolve them as title.
                        Guid realGuid;
                        if (Guid.TryParse(x.SourceName, out realGuid))
                        {
                            var mpfpi = MultiPartFormPageItem.App.Get(realGuid);
                            if (mpfpi != null)
                                return mpfpi.Title;
                        }

                        return x.TargetName ?? x.SourceName;
                    }
                    
                });
            var header = x1.ToArray();
            CSVLines.Add(header);

            if (All != null)
            {
                foreach (var record in All)
                {
                    // Both per-record lists are read as typed lists; a property of another type
                    // yields null, and the affected cells stay empty.
                    var theMetaDataValues = property != null ? property.GetValue(record) as List<MetaDataValue> : null;
                    var theMPFInstanceData = propertyMPFInstanceData != null ? propertyMPFInstanceData.GetValue(record) as List<MultiPartFormInstanceData.Full> : null;

                    var recordLine = new List<string>();

                    foreach (var map in Maps)
                    {
                        // Cells start empty; a property column whose value is null sets emit to
                        // null instead.
                        string emit = "";
                        var x2 = properties.Where(x => x.Name == map.SourceName);
                        var property2 = x2.FirstOrDefault();
                        if (property2 != null)
                        {
                            //Handle a generic read property of the target.
                            var value = property2.GetValue(record);
                            emit = value == null ? null : value.ToString();

                            //Special Formating?
                            if (moneyColumns.Contains(property2.Name) && !string.IsNullOrEmpty(emit) && (property2.PropertyType == typeof(decimal) || property2.PropertyType == typeof(decimal?)))
                            {
                                // Only non-empty decimal or decimal? values are formatted; if the
                                // text cannot be converted back, the plain ToString text is kept.
                                try
                                {
                                    decimal dec = Convert.ToDecimal(emit);
                                    emit = TextHelper.FormatDecimalToTwoPlaces(dec);
                                }
                                catch { }
                            }
                            if (percentageColumns.Contains(property2.Name) && !string.IsNullOrEmpty(emit) && (property2.PropertyType == typeof(decimal) || property2.PropertyType == typeof(decimal?)))
                            {
                                // When a column also carries IsMoney, this step converts the text
                                // already produced by the money step.
                                try
                                {
                                    decimal dec = Convert.ToDecimal(emit);
                                    emit = TextHelper.FormatDecimalToTwoPlacesPercentageWithMultiplyWithoutPercentageSign(dec);
                                }
                                catch { }
                            }
                        }
                        else if (property != null)
                        {
                            // Handle a property of meta data if it is in the map.
                            if (theMetaDataValues != null)
                            {
                                // Once the metadata list property exists, a cell's metadata comes
                                // only from the record's list; the system-class branch below is
                                // skipped even when the key is missing here, leaving the cell
                                // empty.
                                var mdv = theMetaDataValues.Where(x => x.Key == map.SourceName).FirstOrDefault();
                                if (mdv != null)
                                {
                                    var value = MetaDataValue.App.GetValue(mdv);
                                    emit = System.Convert.ToString(value) ?? "";
                                }
                            }
                        }
                        else if (needMetaData && indexer != null)
                        {
                            // request for metadata is handled via an index referencing another property of the object.
                            Guid? parentid = indexer.GetValue(record) as Guid?;
                            // Records with a null or empty parent ID get an empty cell; others
                            // take the first metadata value in mdAll with that parent and the
                            // map's key.
                            if (parentid != null && parentid != Guid.Empty)
                            {
                                var md_record = mdAll.Where(x => x.ParentID == parentid);
                                var md_mdv = md_record.Where(x => x.Key == map.SourceName).FirstOrDefault();
                                if (md_mdv != null)
                                {
                                    var value = MetaDataValue.App.GetValue(md_mdv);
                                    emit = System.Convert.ToString(value) ?? "";
                                }
                            }
                        }
                        
                        // A matching form answer replaces whatever the branches above put in emit,
                        // including a property value; a null answer becomes an empty cell.
                        // Matching compares the page item ID's string form with SourceName.
                        if (propertyMPFInstanceData != null)
                        {
                            // Handle a form instance answer if it is in the map.
                            if (theMPFInstanceData != null)
                            {
                                var ginstance = theMPFInstanceData.Where(x => x.MultiPartFormPageItemID.ToString() == map.SourceName).FirstOrDefault();
                                if (ginstance != null)
                                {
                                    emit = ginstance.Answer ?? "";
                                }
                            }
                        }

                        recordLine.Add(emit);
                    }

                    var line = recordLine.ToArray();
                    CSVLines.Add(line);
                }
            }

            // The header is the first line handed to the CSV writer, followed by the record rows
            // in the order Run returned them.
            var csv = Common.Lib.Serialization.BaseClasses.ValueSeparated<Common.Lib.Serialization.CSV>.MakePage(CSVLines.ToArray());

            return csv;
        }

        /// <summary>
        /// Builds the same header and record rows as RunToCSV and returns them as a jagged array
        /// with the header at index 0, with no CSV serialization. It reads no form instance data,
        /// and headers for columns without a property are TargetName or SourceName, with no form
        /// page item lookup.
        /// </summary>
        public string[][] RunToStringArray(ParameterDictionary Parameters, List<ExportMapColumn> Maps)
        {
            // Get the list of properties supported, which will be used if the caller didn't specify any Maps.
            var properties = DatasourceHelper.GetColumnsFor(this, Maps);
            if (Maps == null) Maps = properties.Select(x => new ExportMapColumn() { SourceName = x.Name }).ToList();


            IEnumerable<string> moneyColumns = properties.Where(x => x.HasCustomAttribute(typeof(Common.Lib.IsMoney))).Select(x => x.Name);
            IEnumerable<string> percentageColumns = properties.Where(x => x.HasCustomAttribute(typeof(Common.Lib.IsPercentage))).Select(x => x.Name);

            // Support MetaData columns if the rawdata had a meta data list which is also reflected in maps. Also, specific to the parentsystemclass if there is one.
            var additionalMetaDataParents = GetExplicitMetaDataParentSystemClassIDAndPropertyNames();
            List<string> meta_keys = new List<string>();
            if (additionalMetaDataParents != null && additionalMetaDataParents.Count > 0)
            {
                foreach (var additionalMetaDataParent in additionalMetaDataParents)
                {
                    var locals = MetaDataValue.App.GetUniqueKeysForSystemClassID(additionalMetaDataParent.Key);
                    foreach (var local in locals)
                    {
                        if (!meta_keys.Contains(local))
                            meta_keys.Add(local);
                    }
                }
            }
            else
            {
                meta_keys = MetaDataValue.App.GetUniqueKeysForSystemClassID(this.SystemClassID());
            }
            var property = !string.IsNullOrEmpty(ExplicitMetaDataListPropertyName) ? this.GetType().GetProperty(ExplicitMetaDataListPropertyName) : null;
            bool justPassedIn = this.DontGetMetaDataForMe() && property != null;

            var mdMaps = (meta_keys != null && meta_keys.Count > 0) ? Maps.Where(x => meta_keys.Contains(x.SourceName)) : null;
            bool needMetaData = justPassedIn || (mdMaps != null && mdMaps.Count() > 0);
            var mdAll = (!justPassedIn && needMetaData) ? MetaDataValue.App.GetByParentSystemClassID(this.SystemClassID(), null) : null;
            var indexer = (!justPassedIn && needMetaData && !string.IsNullOrEmpty(this.MetaDataParentPropertyName())) ? this.GetType().GetProperty(this.MetaDataParentPropertyName()) : null;


            // Like the CSV export, only a bulk selection inside Parameters can narrow these rows.
            var All = this.Run(Parameters);

            List<string[]> CSVLines = new List<string[]>();

            // Add the header.
            var x1 = Maps.Select(x =>
            {
                var p = properties.Where(prop => prop.Name == x.SourceName).FirstOrDefault();

                if (p != null)
                {
                    string theTitle = x.TargetName;
                    if (string.IsNullOrEmpty(theTitle))
                    {
                        NiceNameAttribute nice = p.GetCustomAttribute<NiceNameAttribute>();
                        if (nice != null)
                            return nice.Text;

                        theTitle = x.SourceName;
                    }

                    return theTitle;
                }
                else
                {
                    return x.TargetName ?? x.SourceName;
                }
            });
            var header = x1.ToArray();
            CSVLines.Add(header);

            if (All != null)
            {
                foreach (var record in All)
                {
                    var theMetaDataValues = property != null ? property.GetValue(record) as List<MetaDataValue> : null;

                    var recordLine = new List<string>();

                    foreach (var map in Maps)
                    {
                        string emit = "";
                        var x2 = properties.Where(x => x.Name == map.SourceName);
                        var property2 = x2.FirstOrDefault();
                        if (property2 != null)
                        {
                            //Handle a generic read property of the target.
                            var value = property2.GetValue(record);
                            // A null value leaves a null entry in the row rather than an empty
                            // string.
                            emit = value == null ? null : value.ToString();

                            //Special Formating?
                            if (moneyColumns.Contains(property2.Name) && !string.IsNullOrEmpty(emit) && (property2.PropertyType == typeof(decimal) || property2.PropertyType == typeof(decimal?)))
                            {
                                try
                                {
                                    decimal dec = Convert.ToDecimal(emit);
                                    emit = TextHelper.FormatDecimalToTwoPlaces(dec);
                                }
                                catch { }
                            }
                            if (percentageColumns.Contains(property2.Name) && !string.IsNullOrEmpty(emit) && (property2.PropertyType == typeof(decimal) || property2.PropertyType == typeof(decimal?)))
                            {
                                try
                                {
                                    decimal dec = Convert.ToDecimal(emit);
                                    emit = TextHelper.FormatDecimalToTwoPlacesPercentageWithMultiplyWithoutPercentageSign(dec);
                                }
                                catch { }
                            }
                        }
                        else if (property != null)
                        {
                            // Handle a property of meta data if it is in the map.
                            if (theMetaDataValues != null)
                            {
                                var mdv = theMetaDataValues.Where(x => x.Key == map.SourceName).FirstOrDefault();
                                if (mdv != null)
                                {
                                    var value = MetaDataValue.App.GetValue(mdv);
                                    emit = System.Convert.ToString(value) ?? "";
                                }
                            }
                        }
                        else if (needMetaData && indexer != null)
                        {
                            // request for metadata is handled via an index referencing another property of the object.
                            Guid? parentid = indexer.GetValue(record) as Guid?;
                            if (parentid != null && parentid != Guid.Empty)
                            {
                                var md_record = mdAll.Where(x => x.ParentID == parentid);
                                var md_mdv = md_record.Where(x => x.Key == map.SourceName).FirstOrDefault();
                                if (md_mdv != null)
                                {
                                    var value = MetaDataValue.App.GetValue(md_mdv);
                                    emit = System.Convert.ToString(value) ?? "";
                                }
                            }
                        }

                        recordLine.Add(emit);
                    }

                    var line = recordLine.ToArray();
                    CSVLines.Add(line);
                }
            }

            // No escaping or joining happens here; the header row is element 0.
            var csv = CSVLines.ToArray();

            return csv;
        }

        /// <summary>
        /// Selects the same rows and columns as RunToStringArray, but cells keep the raw property
        /// or metadata value with no money or percentage formatting, and a cell that resolves to
        /// nothing is null rather than an empty string. The header row holds the column titles as
        /// strings.
        /// </summary>
        public object[][] RunToObjectArray(ParameterDictionary Parameters, List<ExportMapColumn> Maps)
        {
            // Get the list of properties supported, which will be used if the caller didn't specify any Maps.
            var properties = DatasourceHelper.GetColumnsFor(this, Maps);
            if (Maps == null) Maps = properties.Select(x => new ExportMapColumn() { SourceName = x.Name }).ToList();


            IEnumerable<string> moneyColumns = properties.Where(x => x.HasCustomAttribute(typeof(Common.Lib.IsMoney))).Select(x => x.Name);
            IEnumerable<string> percentageColumns = properties.Where(x => x.HasCustomAttribute(typeof(Common.Lib.IsPercentage))).Select(x => x.Name);

            // Support MetaData columns if the rawdata had a meta data list which is also reflected in maps. Also, specific to the parentsystemclass if there is one.
            var additionalMetaDataParents = GetExplicitMetaDataParentSystemClassIDAndPropertyNames();
            List<string> meta_keys = new List<string>();
            if (additionalMetaDataParents != null && additionalMetaDataParents.Count > 0)
            {
                foreach (var additionalMetaDataParent in additionalMetaDataParents)
                {
                    var locals = MetaDataValue.App.GetUniqueKeysForSystemClassID(additionalMetaDataParent.Key);
                    foreach (var local in locals)
                    {
                        if (!meta_keys.Contains(local))
                            meta_keys.Add(local);
                    }
                }
            }
            else
            {
                meta_keys = MetaDataValue.App.GetUniqueKeysForSystemClassID(this.SystemClassID());
            }
            var property = !string.IsNullOrEmpty(ExplicitMetaDataListPropertyName) ? this.GetType().GetProperty(ExplicitMetaDataListPropertyName) : null;
            bool justPassedIn = this.DontGetMetaDataForMe() && property != null;

            var mdMaps = (meta_keys != null && meta_keys.Count > 0) ? Maps.Where(x => meta_keys.Contains(x.SourceName)) : null;
            bool needMetaData = justPassedIn || (mdMaps != null && mdMaps.Count() > 0);
            var mdAll = (!justPassedIn && needMetaData) ? MetaDataValue.App.GetByParentSystemClassID(this.SystemClassID(), null) : null;
            var indexer = (!justPassedIn && needMetaData && !string.IsNullOrEmpty(this.MetaDataParentPropertyName())) ? this.GetType().GetProperty(this.MetaDataParentPropertyName()) : null;


            var All = this.Run(Parameters);
            
            List<object[]> CSVLines = new List<object[]>();

            // Add the header.
            var x1 = Maps.Select(x =>
            {
                var p = properties.Where(prop => prop.Name == x.SourceName).FirstOrDefault();

                if (p != null)
                {
                    string theTitle = x.TargetName;
                    if (string.IsNullOrEmpty(theTitle))
                    {
                        NiceNameAttribute nice = p.GetCustomAttribute<NiceNameAttribute>();
                        if (nice != null)
                            return nice.Text;

                        theTitle = x.SourceName;
                    }

                    return theTitle;
                }
                else
                {
                    return x.TargetName ?? x.SourceName;
                }
            });
            var header = x1.ToArray();
            // The string[] header enters the List<object[]> through array covariance; storing a
            // non-string into that row later would throw ArrayTypeMismatchException.
            CSVLines.Add(header);

            if (All != null)
            {
                foreach (var record in All)
                {
                    var theMetaDataValues = property != null ? property.GetValue(record) as List<MetaDataValue> : null;

                    var recordLine = new List<object>();

                    foreach (var map in Maps)
                    {
                        object emit = null;
                        var x2 = properties.Where(x => x.Name == map.SourceName);
                        var property2 = x2.FirstOrDefault();
                        if (property2 != null)
                        {
                            //Handle a generic read property of the target.
                            emit = property2.GetValue(record);
                            
                        }
                        else if (property != null)
                        {
                            // Handle a property of meta data if it is in the map.
                            if (theMetaDataValues != null)
                            {
                                var mdv = theMetaDataValues.Where(x => x.Key == map.SourceName).FirstOrDefault();
                                if (mdv != null)
                                {
                                    // The value from MetaDataValue.App.GetValue is stored as is,
                                    // whereas the string exports pass it through Convert.ToString.
                                    emit = MetaDataValue.App.GetValue(mdv);
                                }
                            }
                        }
                        else if (needMetaData && indexer != null)
                        {
                            // request for metadata is handled via an index referencing another property of the object.
                            Guid? parentid = indexer.GetValue(record) as Guid?;
                            if (parentid != null && parentid != Guid.Empty)
                            {
                                var md_record = mdAll.Where(x => x.ParentID == parentid);
                                var md_mdv = md_record.Where(x => x.Key == map.SourceName).FirstOrDefault();
                                if (md_mdv != null)
                                {
                                    emit = MetaDataValue.App.GetValue(md_mdv);
                                }
                            }
                        }

                        recordLine.Add(emit);
                    }

                    var line = recordLine.ToArray();
                    CSVLines.Add(line);
                }
            }

            var csv = CSVLines.ToArray();

            return csv;
        }


        


        /// <summary>
        /// Creates one Tthis per raw row and fills each transform target from its Traw source
        /// property, or with the target type's default when Traw has no such property; targets
        /// without a setter are skipped. Values are assigned directly, so source and target
        /// property types must be compatible for SetValue. The explicit metadata and instance-data
        /// list properties are then copied by name when both runtime types have them. The Select is
        /// deferred and runs at the final ToList.
        /// </summary>
        private List<Tthis> MapTo(List<Traw> Data)
        {
            var list = new List<Tthis>();

            // Get transforms from tPlatformObject properties in datasource_raw class, to properties with the same name, or with a MapFromAttribute specifying another name.



            var transforms = GetTransforms();

            var all = Data.Select(d =>
            {
                var @this = Activator.CreateInstance<Tthis>();

                //Transform!
                foreach (var tx in transforms)
                {
                    var propertyTarget = tx.Item1;
                    var propertySource = tx.Item2;
                    var optionalConversionFunc = tx.Item3;

                    // Handle special situation where meged propertys are not in either view.
                    object value = (propertySource == null) ? propertyTarget.PropertyType.GetDefault() : propertySource.GetValue(d);

                    //read-only proeprties seem to crash the app
                    if(propertyTarget.SetMethod !=null)
                        propertyTarget.SetValue(@this, value);

                }
                
                //Transform Explicit Properties specified by name, even if not part of the auto-properties(like ones used for metadata calcs, and record instance data, etc)

                var explicitMetaDataListPropertyName = this.ExplicitMetaDataListPropertyName;
                // These list properties are copied even when they are not export columns, so the
                // exports can still read them from each Tthis.
                if (!string.IsNullOrEmpty(explicitMetaDataListPropertyName))
                {
                    var propertySrc = d.GetType().GetProperty(explicitMetaDataListPropertyName);
                    if (propertySrc!=null)
                    {
                        var propertyDest = @this.GetType().GetProperty(explicitMetaDataListPropertyName);
                        if (propertyDest != null)
                        {
                            object value = propertySrc.GetValue(d);
                            propertyDest.SetValue(@this, value);
                        }
                    }
                }
                var explicitInstanceDataListPropertyName = this.ExplicitInstanceDataListPropertyName;
                if (!string.IsNullOrEmpty(explicitInstanceDataListPropertyName))
                {
                    var propertySrc = d.GetType().GetProperty(explicitInstanceDataListPropertyName);
                    if (propertySrc != null)
                    {
                        var propertyDest = @this.GetType().GetProperty(explicitInstanceDataListPropertyName);
                        if (propertyDest != null)
                        {
                            object value = propertySrc.GetValue(d);
                            propertyDest.SetValue(@this, value);
                        }
                    }
                }

                return @this;
            });

            return all.ToList();
        }

        /// <summary>
        /// Pairs each export column and force-populate column of this datasource with the Traw
        /// property of the same name, or of the name given by a MapFrom attribute. Example: a
        /// column Total carrying MapFrom with From = "Amount" reads Traw.Amount. A Traw property
        /// that does not exist is stored as null, which MapTo turns into the target type's default
        /// value.
        /// </summary>
        private List<Tuple<PropertyInfo, PropertyInfo, Func<object, object>>> GetTransforms()
        {
            var tuples = new List<Tuple<PropertyInfo, PropertyInfo, Func<object, object>>>();

            // Get all the properties that are marked for export or force populate, and the ones on the raw object it obeys.

            var columns = DatasourceHelper.GetColumnsFor(this);
            var forceColumns = DatasourceHelper.GetForcePopulateColumnsFor(this);
            var rawType = typeof(Traw);
            var allColumns = columns.Union(forceColumns);

            //Now find the one that shouldbe calld 

            foreach (var property in allColumns)
            {
                
                var otherPropertyName = property.Name;
                var hasMapRedirection = property.GetCustomAttribute<Galsanex.Common.Lib.Application.MapFrom>();
                if (hasMapRedirection != null)
                    otherPropertyName = hasMapRedirection.From;

                // Looked up by name on Traw only; no error is raised here when the property is
                // absent.
                var rawTypeProp = rawType.GetProperty(otherPropertyName);

                tuples.Add(new Tuple<PropertyInfo, PropertyInfo, Func<object, object>>(property, rawTypeProp, x => x.ToString()));



            }

            return tuples;
        }
    }
}
