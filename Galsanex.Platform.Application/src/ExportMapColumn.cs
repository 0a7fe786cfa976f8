/*
 * Defines a persisted export map column, one pairing of a source column with an optional target
 * name that belongs to an export map and carries an order and audit fields. Its attributes drive
 * validation, display and picklists. Data access goes through the nested App class. App filters
 * columns by parent map and also builds unsaved candidate columns for a datasource from its
 * properties, its metadata keys and its multipart form questions. Full adds display-only fields
 * used by those candidates and by searches, the CascadingDelete hook runs before deletion inside a
 * read-committed transaction, and the picklist lists existing columns by source name.
 */
namespace Galsanex.Platform.Application
{
    using Data;
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using System.Xml.Serialization;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Lib.Linq;
    using static Galsanex.Platform.Application.ExportMap;
    using Galsanex.Platform.Application.Datasources;
    using Galsanex.Common.Lib.Helpers;
    using System.Reflection;
    using System.Security.AccessControl;
    using System.Web;

    /// <summary>
    /// The nested CascadingDelete class below is attached here as the delete hook, and OrderedTrait
    /// names ExportMapID as the parent property for the Order value.
    /// </summary>
    [ExportMapColumn.CascadingDelete()]
    [OrderedTrait(OrderPerParentPropertyName = "ExportMapID")]
    public class ExportMapColumn : GalsanexPlatformObject<ExportMapColumn, tw_ExportMapColumn>
    {
        /// <summary>
        /// New records get a fresh Guid key, and the field is hidden and disabled in forms.
        /// </summary>
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.NewId)]
        [IsRequired()]
        [NiceName("Export Map Column")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid ExportMapColumnID { get; set; }

        /// <summary>
        /// Required link to the parent export map; the ForeignKey attribute names ExportMap's Title
        /// and the ExportMapTitle property that Full exposes.
        /// </summary>
        [IsRequired()]
        [PicklistField(PicklistName = typeof(ExportMapPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(ExportMap), "Title", "ExportMapTitle", "Export Map")]
        [NiceName("Export Map")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid ExportMapID { get; set; }



        /// <summary>
        /// Required, defaults to an empty string and is picked from a dropdown; GetForDatasourceID
        /// puts a property name, a metadata key or a multipart form page item id here.
        /// </summary>
        [IsRequired()]
        [NiceName("Source Column Name")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(DataSourceColumnsNoAddedYetPickList), Mode = PicklistMode.Dropdown)]
        public String SourceName { get; set; }


        /// <summary>
        /// Optional, unlike SourceName, with the same 1000 character limit.
        /// </summary>
        [NiceName("Map To Column Name")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable]
        [StringLength(1000)]
        public String TargetName { get; set; }


        /// <summary>
        /// Sort position; candidates built in GetForDatasourceID step it in tens.
        /// </summary>
        [IsRequired()]
        [NiceName("Order")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable]
        public Int32 Order { get; set; }

        /// <summary>
        /// Both timestamps default to the current time on new records and are disabled in forms;
        /// the user id fields beside them are nullable and have no default here.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy { get; set; }

        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }

        public ExportMapColumn() { }

        public ExportMapColumn(tw_ExportMapColumn obj) : base(obj) { }

        /// <summary>
        /// Each call opens a new PlatformDataContext with a 36000 second command timeout, which
        /// lets a single query run for up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach the instance GetDataContext, so every read of
        /// this property returns a separate context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new ExportMapColumn().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type ExportMapColumn does not have its SystemClassId set!");
        }

        public override string SecurableName => "ExportMapColumn";

        #region Expansion

        public class App : GalsanexCrudApplicationLogic<ExportMapColumn, tw_ExportMapColumn, Full, Guid, App>
        {
            /// <summary>
            /// When a modifier is passed in, the ExportMapID filter is added to that same object;
            /// with null a new modifier is created.
            /// </summary>
            public static PagedResult<Full> GetByExportMapID(Guid ExportMapID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ExportMapID", "System.Guid", ExportMapID.ToString()));
                return App.Search(modifier);
            }

            /// <summary>
            /// Passes ExportMapID as a named parameter to App.New and returns the new instance
            /// unchanged.
            /// </summary>
            public static ExportMapColumn NewWithExportMapID(Guid ExportMapID)
            {
                var retr = App.New(new ParameterDictionary().AddTo("ExportMapID", ExportMapID));
                return retr;
            }

            /// <summary>
            /// Builds unsaved candidate columns for a datasource without reading or writing
            /// ExportMapColumn rows: one per datasource property, then one per metadata key, then
            /// one per multipart form question. Returns null for a null id and throws when the id
            /// resolves to no datasource.
            /// </summary>
            public static List<Full> GetForDatasourceID(Guid? DatasourceID)
            {
                if (DatasourceID == null) return null;
                IGalsanexDatasource ds = DatasourceHelper.GetDatasource(DatasourceID.Value);
                if (ds == null) throw new Exception($"The DatasourceiD provided {DatasourceID} was not tied to a know Data Source!");
                var columns = DatasourceHelper.GetColumnsFor(ds);
                List<Full> retr = new List<Full>();
                int order = 0;
                retr = columns.Select(x =>
                {
                    String NiceName = x.Name.GetNicePropertyName(true);
                    // Looks up the first column with the same name, which is x itself unless names
                    // repeat, and prefers a non-empty NiceName attribute text over the
                    // helper-derived name.
                    var srccolumn = columns.Where(p => p.Name == x.Name).FirstOrDefault();
                    if (srccolumn != (PropertyInfo)null)
                    {
                        // there is no way to decorate an actual linq to sql column with a NiceName attribute, hence the reflection
                        var niceAttrib = srccolumn
                            .GetCustomAttributes(typeof(NiceNameAttribute), true);
                        if (niceAttrib != null && niceAttrib.Length > 0)
                        {
                            var att = niceAttrib[0] as NiceNameAttribute;
                            if (!String.IsNullOrEmpty(att.Text))
                                NiceName = att.Text;
                        }
                    }
                    // Property rows get 10, 20, 30 and so on in the order the datasource lists
                    // them; with three properties the last is 30.
                    order += 10;
                    return new Full()
                    {
                        ExportMapColumnID = Guid.NewGuid(),
                        DisplayTitle = NiceName,
                        SourceName = x.Name,
                        Order = order
                    };
                }).ToList();

                var metaDataClassPropertyNames = ds.GetExplicitMetaDataParentSystemClassIDAndPropertyNames();

                List<int> metadataClassIDs = new List<int>();
                // With no explicit map, the datasource's own SystemClassID is used unless
                // DontGetMetaDataForMe returns true; with an explicit map only its keys are used,
                // each added once.
                if (metaDataClassPropertyNames == null && !ds.DontGetMetaDataForMe())
                {
                    metadataClassIDs.Add(ds.SystemClassID());
                }
                if (metaDataClassPropertyNames != null)
                {
                    foreach (int metaClassID in metaDataClassPropertyNames.Keys)
                    {
                        if (!metadataClassIDs.Contains(metaClassID))
                            metadataClassIDs.Add(metaClassID);
                    }
                }
                if (metadataClassIDs.Count > 0)
                {
                    List<String> metaDataProperties = new List<String>();
                    foreach (int metaClassID in metadataClassIDs)
                    {
                        // Keys are merged across all classes, so a key found under two classes
                        // yields one row.
                        var metadatapropertiesfound = MetaDataValue.App.GetUniqueKeysForSystemClassID(metaClassID);
                        if(metadatapropertiesfound != null && metadatapropertiesfound.Count > 0)
                        {
                            foreach(String metakey in metadatapropertiesfound)
                            {
                                if (!metaDataProperties.Contains(metakey))
                                    metaDataProperties.Add(metakey);
                            }
                        }
                    }
                    if (metaDataProperties != null && metaDataProperties.Count > 0)
                    {
                        // All metadata rows share one Order value one step past the properties,
                        // e.g. 40 after properties at 10 to 30, and are added in alphabetical key
                        // order.
                        order += 10;
                        foreach(String key in metaDataProperties.OrderBy(x => x))
                        {
                            retr.Add(new Full()
                            {
                                IsMetaData = true,
                                ExportMapColumnID = Guid.NewGuid(),
                                DisplayTitle = $"{TextHelper.ToTitleCase(key)} (custom form data)",
                                SourceName = key,
                                Order = order
                            });
                        }
                    }
                }

                var multipartFormSystemClassIDs = ds.GetExplicitMPFSystemClassIDs();
                if (multipartFormSystemClassIDs != null && multipartFormSystemClassIDs.Count > 0)
                {
                    List<MultiPartFormInstanceData.Full> multipartFormData = new List<MultiPartFormInstanceData.Full>();
                    foreach (int mpfs in multipartFormSystemClassIDs)
                    {
                        var mpfdatafound = MultiPartFormInstanceData.App.GetMPFInstanceDataItemByMPFSystemClassIDs(mpfs);
                        if(mpfdatafound != null && mpfdatafound.Count > 0)
                        {
                            foreach(var item in mpfdatafound)
                            {
                                // Deduplicates by page item id across form classes, keeping the
                                // first item found.
                                if (multipartFormData.Where(x => x.MultiPartFormPageItemID == item.MultiPartFormPageItemID).Count() == 0)
                                    multipartFormData.Add(item);
                            }
                        }
                    }
                    if (multipartFormData != null && multipartFormData.Count > 0)
                    {
                        // All question rows share one further step, e.g. 50 after metadata rows at
                        // 40, or 40 when no metadata rows were added; IsMetaData is false and
                        // SourceName holds the page item id as text.
                        order += 10;
                        foreach (var qd in multipartFormData)
                        {
                            retr.Add(new Full()
                            {
                                IsMetaData = false,
                                ExportMapColumnID = Guid.NewGuid(),
                                DisplayTitle = $"{TextHelper.ToTitleCase(qd.Question)} ({qd.MultiPartFormTitle} request data)",
                                SourceName = qd.MultiPartFormPageItemID.ToString(),
                                Order = order
                            });
                        }
                    }
                }
                return retr;
            }

        }

        public class SystemFilters
        {

        }

        #endregion

        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not an ExportMapColumn pass with a success result. Otherwise the
            /// result is built inside a read-committed transaction, and that transaction is
            /// completed only if the result is still successful.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection retr = ValidationResultCollection.Success;
                var delet_this = to_delete as ExportMapColumn;
                if (delet_this is null) return retr;
                using (var tx = TransactionHelper.NewReadCommitted())
                {
                    String msg = "";
                    if (!string.IsNullOrEmpty(msg) && retr.WasSuccessful)
                        retr.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Message,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + msg
                        });

                    if (retr.WasSuccessful) tx.Complete();
                    return retr;
                }
            }
        }

        #region FullExtension

        /// <summary>
        /// Search and candidate shape: adds the joined map title plus fields that carry no
        /// DataField attribute, so only ExportMapTitle is marked as a data field.
        /// </summary>
        [XmlType("ExportMapColumnFull", Namespace = "https://www.vendor.example/schemas/ExportMapColumnFull")]
        public class Full : ExportMapColumn, IExtend<ExportMapColumn, Full>
        {
            [DataField()]
            [NiceName("Export Map")]
            public String ExportMapTitle { get; set; }
            public bool? IncludeInList { get; set; }

            /// <summary>
            /// DisplayTitle and IsMetaData are filled by GetForDatasourceID, where IsMetaData marks
            /// rows whose SourceName is a metadata key.
            /// </summary>
            public String DisplayTitle { get; set; }
            public bool IsMetaData { get; set; }
            public Full() : base() { }

            /// <summary>
            /// Copies values from an arbitrary object or argument array via ApplicationCommon.Apply
            /// instead of the base constructor that takes a tw_ExportMapColumn.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }

        #endregion

        #region Picklists

        public class ExportMapColumnPickList : PickList
        {
            /// <summary>
            /// Lists existing columns sorted by SourceName, narrowed by an ExportMapColumn search
            /// term when the key is a ParameterDictionary holding that entry; any other key gives
            /// an unfiltered list.
            /// </summary>
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                var retr = new System.Collections.Generic.List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, nameof(SourceName));
                PagedResult<Full> items = null;
                bool DoTheSearch = true;
                var parameters = key as ParameterDictionary ?? new ParameterDictionary();
                if (parameters != null && parameters.ContainsKey("ExportMapColumn"))
                {
                    var o = ((System.Collections.Generic.Dictionary<string, object>)parameters)["ExportMapColumn"];
                    if (o != null) modifier.AddSearch("ExportMapColumn", o.ToString());
                }
                if (DoTheSearch)
                    items = App.Search(modifier);
                // A missing or empty result yields one "None to display" item with a null value
                // instead of an empty list.
                if (items == null || items.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display",null)
                    };
                }
                // Item text is the source name and its value is the column id as a string.
                foreach (var item in items)
                    retr.Add(new PickListItem(Convert.ToString(item.SourceName), Convert.ToString(item.ExportMapColumnID)));
                return retr;
            }

            /// <summary>
            /// The setter ignores assignments, so the operating type stays ExportMapColumn.
            /// </summary>
            public override Type OperatingOnType { get => typeof(ExportMapColumn); set { } }
            public override Type FinderType => typeof(Views.ExportMapColumnView);
        }

        #endregion
    }

}
