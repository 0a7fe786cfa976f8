/*
 * Defines a join record that links one health condition to one health info record. The link holds
 * its own severity, symptoms, treatment, notes, contact flags, verification marker and audit
 * fields, and it is backed by the tw_HealthConditionJoinHealthInfo data type. The nested App class
 * finds and creates links by either foreign key and adds person and verification-file columns to
 * search results. When an update carries a posted file, App stores it as the verification document
 * and then clears Verified. Validates rejects an unselected severity, CascadingDelete refuses
 * deletion while medication links still point at the record, Full carries the joined display
 * columns, and the picklist lists records by Symptoms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The Validates and CascadingDelete attributes refer to the nested classes of the same names
    /// further down, so the severity check and the delete guard defined there are attached to this
    /// type here.
    /// </summary>
    [HealthConditionJoinHealthInfo.Validates]
    [GenerateNiceView]
    [DocumentsTrait]
    [HealthConditionJoinHealthInfo.CascadingDelete]
    public class HealthConditionJoinHealthInfo : GalsanexPlatformObject<HealthConditionJoinHealthInfo, tw_HealthConditionJoinHealthInfo>, ITitleExpression<tw_HealthConditionJoinHealthInfo>
    {
        //////--------Properties------//////
        [DataField]
        [NiceName("Health Condition Join Health Info")]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [Hidden]
        [Disabled]
        [Sortable]
        [DoNotEncode]
        public Guid HealthConditionJoinHealthInfoID { get; set; }

        /// <summary>
        /// The ForeignKey attribute shows the linked condition's Title column under the name
        /// HealthConditionTitle, which is the property of the same name on Full.
        /// </summary>
        [DataField]
        [NiceName("Health Condition")]
        [ForeignKey(typeof(HealthCondition), "Title", "HealthConditionTitle", "Health Condition")]
        [DoNotEncode]
        [Sortable]
        [IsRequired]
        [PicklistField(PicklistName = typeof(HealthCondition.HealthConditionPickList), Mode = PicklistMode.Finder)]
        public Guid HealthConditionID { get; set; }

        /// <summary>
        /// For health info, the displayed value is the linked record's HealthInsuranceCompany
        /// column, exposed as HealthInfoTitle on Full.
        /// </summary>
        [DataField]
        [NiceName("Health Info")]
        [ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info")]
        [PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Finder)]
        [DoNotEncode]
        [Sortable]
        [IsRequired]
        public Guid HealthInfoID { get; set; }

        /// <summary>
        /// Severity is chosen from a picklist and is required. Validates also rejects any value
        /// below 1, so an int left at 0 counts as not selected.
        /// </summary>
        [DataField]
        [HealthConditionSeverityPickList]
        [NiceName("Severity")]
        [DoNotEncode]
        [Sortable]
        [IsRequired]
        public int Severity { get; set; }

        [DataField]
        [NiceName("Symptoms")]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Symptoms { get; set; }

        [DataField]
        [NiceName("Treatment")]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Treatment { get; set; }

        /// <summary>
        /// Verified is a string of at most 50 characters, not a DateTime. App.Update sets it to
        /// null whenever a new verification file is uploaded.
        /// </summary>
        [DataField]
        [NiceName("Verified")]
        [DoNotEncode]
        [Sortable]
        [Searchable]
        [ManagedDate]
        [StringLength(50)]
        [NewValue("")]
        public string Verified { get; set; }

        [DataField]
        [NiceName("Notes")]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Notes { get; set; }

        [DataField]
        [NiceName("Contact Physician")]
        [DoNotEncode]
        [Sortable]
        [BoolDisplay("Yes", "No", "unknown")]
        [IsRequired]
        [NewValue(false)]
        public bool ContactPhysician { get; set; }

        [DataField]
        [NiceName("Contact Guardian")]
        [DoNotEncode]
        [Sortable]
        [BoolDisplay("Yes", "No", "unknown")]
        [IsRequired]
        [NewValue(false)]
        public bool ContactGuardian { get; set; }

        /// <summary>
        /// The true and false display texts are HTML spans carrying the tw-active and tw-inactive
        /// CSS classes, not plain words.
        /// </summary>
        [DataField]
        [NiceName("Active")]
        [DoNotEncode]
        [Sortable]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [IsRequired]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on a new record and are disabled for
        /// editing.
        /// </summary>
        [DataField]
        [NiceName("Created")]
        [DoNotEncode]
        [Sortable]
        [NewValue(NewValue.SpecialValue.Now)]
        [IsRequired]
        [Disabled]
        public DateTime Created { get; set; }

        [DataField]
        [NiceName("Created By")]
        [DoNotEncode]
        [Sortable]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [DataField]
        [NiceName("Modified")]
        [DoNotEncode]
        [Sortable]
        [NewValue(NewValue.SpecialValue.Now)]
        [IsRequired]
        [Disabled]
        public DateTime Modified { get; set; }

        [DataField]
        [NiceName("Modified By")]
        [DoNotEncode]
        [Sortable]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        //////---------------------------//////
        //////CONSTRUCTORS////////////////////
        public HealthConditionJoinHealthInfo() { }

        /// <summary>
        /// Builds the object from a data-layer row by handing it to the base constructor.
        /// </summary>
        public HealthConditionJoinHealthInfo(tw_HealthConditionJoinHealthInfo obj) : base(obj) { }

        /// <summary>
        /// Every call returns a new PlatformDataContext built from the connection string.
        /// CommandTimeout on a LINQ to SQL DataContext is in seconds, so 36000 allows ten hours per
        /// command.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {

            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };

        }

        /// <summary>
        /// Creates a throwaway instance only to reach GetDataContext. Each read of this property
        /// returns a separate new context that is not disposed here.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new HealthConditionJoinHealthInfo().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// A link's title is the linked condition's Title, so two links to the same condition show
        /// the same title.
        /// </summary>
        Expression<Func<tw_HealthConditionJoinHealthInfo, string>> ITitleExpression<tw_HealthConditionJoinHealthInfo>.GetTitleExpression(System.Data.Linq.DataContext ctx)
        {
            return x => x.tw_HealthCondition.Title;
        }

        /////----------CLASS ID---------/////
        public override int GetSystemClassId() { return 7000; }

        /////----------SECURITY METHODS---------/////
        public override string SecurableName
        {
            get { return "HealthConditionJoinHealthInfo"; }
        }
        /// <summary>
        /// Static CRUD logic for this type keyed by Guid, with Full as the result type returned by
        /// searches and gets.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<HealthConditionJoinHealthInfo, Data.tw_HealthConditionJoinHealthInfo, Full, Guid, App>
        {
            /// <summary>
            /// This code names the document type both when uploading and in the HasFile check. If
            /// it changed, documents stored under the old type would stop counting toward HasFile.
            /// </summary>
            public const string _Health_info_Verify_DocType = "Health Verification Documentation";


            /// <summary>
            /// A null modifier is replaced by a fresh one. A caller's modifier is changed in place
            /// by the added column filter, so reusing it adds another HealthConditionID filter each
            /// time.
            /// </summary>
            public static PagedResult<Full> GetByHealthConditionID(System.Guid HealthConditionID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("HealthConditionID",
                                                                                "System.Guid",
                                                                                        HealthConditionID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Returns a new, unsaved instance whose HealthConditionID is preset through the
            /// parameter dictionary passed to New.
            /// </summary>
            public static HealthConditionJoinHealthInfo NewWithHealthConditionID(System.Guid HealthConditionID)
            {
                var aNewItem = New(new ParameterDictionary().AddTo("HealthConditionID", HealthConditionID));
                return aNewItem;
            }

            /// <summary>
            /// Works like GetByHealthConditionID but filters on HealthInfoID, and it also changes a
            /// modifier passed in by the caller.
            /// </summary>
            public static PagedResult<Full> GetByHealthInfoID(System.Guid HealthInfoID, Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("HealthInfoID",
                                                                                "System.Guid",
                                                                                        HealthInfoID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Returns a new, unsaved instance with HealthInfoID preset. NewWithPersonIntact builds
            /// on this method.
            /// </summary>
            public static HealthConditionJoinHealthInfo NewWithHealthInfoID(System.Guid HealthInfoID)
            {
                var aNewItem = New(new ParameterDictionary().AddTo("HealthInfoID", HealthInfoID));
                return aNewItem;
            }

            /// <summary>
            /// The keys PersonID, PersonTitle and HasFile match property names on Full, which is
            /// where these extra columns are meant to be filled.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_HealthConditionJoinHealthInfo, object>>>
                AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                // PersonTitle joins first and last name with one space. HasFile is true when at
                // least one document join has this record's ID as its ParentID and a document type
                // whose Code equals the verification constant.
                return new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_HealthConditionJoinHealthInfo, object>>>()
                {
                    // Return additional information here we need from other tables linked by key, such as a filename from the documents joins table based on the id
                    {"PersonID", x=>x.tw_HealthInfo.PersonID},
                    {"PersonTitle", x=>x.tw_HealthInfo.tw_Person.Firstname + " " + x.tw_HealthInfo.tw_Person.Lastname },
                    { "HasFile", x => Context.GetTable<tw_DocumentJoin>().Where(dj=>dj.ParentID== x.HealthConditionJoinHealthInfoID && dj.tw_Document.tw_DocumentType.Code == _Health_info_Verify_DocType ).Count()>0 }
                };
            }

            /// <summary>
            /// Create a new HealthConditionJoinHealthInfo.Full instance for the given health info
            /// and attach the PersonTitle to it.
            /// </summary>
            /// <param name="HealthInfoID">The health info key</param>
            /// <returns>The new HealthConditionJoinHealthInfo.Full instance</returns>
            public static HealthConditionJoinHealthInfo.Full NewWithPersonIntact(Guid HealthInfoID)
            {
                // The Full instance wraps a new, unsaved link preset with the given HealthInfoID.
                var hc = new HealthConditionJoinHealthInfo.Full(NewWithHealthInfoID(HealthInfoID));

                // The health info record is loaded only so that its PersonTitle can be copied onto
                // the new link for display.
                var hi = HealthInfo.App.GetFull(HealthInfoID);

                hc.PersonTitle = hi.PersonTitle;
                return hc;
            }

            /// <summary>
            ///  Update the record using the key value and the changes to be merged in
            /// </summary>
            /// <param name="PrimaryKeyID">The key</param>
            /// <param name="Changes">The instance of the object or dictionary having the changes to be applied</param>
            /// <returns>A collection of validation results describing the succes or lack thereof of the operation</returns>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection
                Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The base Update is called by its full generic type name because an unqualified
                // Update with these arguments would resolve to this method and call itself.
                var ret = GalsanexCrudApplicationLogic<HealthConditionJoinHealthInfo, tw_HealthConditionJoinHealthInfo, Full, Guid, App>
                    .Update(PrimaryKeyID, Changes);
                // The posted file is handled only after the field changes have been applied. The
                // upload result is merged into ret with +=.
                var pfile = Changes.GetPostedFile();
                if (pfile != null)
                {
                    ret += UploadManagedFileFor(PrimaryKeyID, pfile);

                    // ret now holds both the field update and the upload results, so Verified is
                    // cleared only when both succeeded.
                    if (ret.WasSuccessful)
                    {
                        // The record is reloaded and then saved through the single-argument Update
                        // overload. That overload is a different method, and its result is not
                        // added to ret.
                        HealthConditionJoinHealthInfo HealthConditionJoinHealthInfo = Get(PrimaryKeyID);

                        HealthConditionJoinHealthInfo.Verified = null;

                        Update(HealthConditionJoinHealthInfo);

                    }
                }
                return ret;
            }


            public static Galsanex.Common.Lib.Validation.ValidationResultCollection
                UploadManagedFileFor(System.Guid HealthConditionJoinHealthInfoID, HttpPostedFile PostedFile)
            {
                // The document type comes from GetHealthInfoDocumentType, so the upload and the
                // HasFile check use the same code.
                DocumentType doctype = GetHealthInfoDocumentType();
                string description = "Verification Document";
                // The document is tied to this record's ID together with this class's system class
                // id (7000), and it always gets the fixed description "Verification Document".
                return DocumentJoin.App.ReconcileSingle(HealthConditionJoinHealthInfoID,
                                                       new HealthConditionJoinHealthInfo().GetSystemClassId(),
                                                       doctype.DocumentTypeID, PostedFile, description);
            }

            public static DocumentType GetHealthInfoDocumentType()
            {
                // Looks up the document type by the shared constant code through
                // DocumentType.App.GetOrCreateByCode.
                DocumentType doctype = DocumentType.App.GetOrCreateByCode(_Health_info_Verify_DocType);
                return doctype;
            }

        }

        public class SystemFilters
        {
        }

        /// <summary>
        /// Validation code.
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// This is cast to the entity. A Severity of 0 or below adds one message keyed by the
            /// field's display name, for example 0 gives "Please select a value". A Severity of 1
            /// or more leaves the result successful.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var healthConditionJoinHealthInfo = this.This as HealthConditionJoinHealthInfo;

                if (healthConditionJoinHealthInfo.Severity < 1)
                {
                    results.AddResult(tw_HealthConditionJoinHealthInfoMap.Severity.NiceName, "Please select a value");
                }

                return results;
            }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {

            /// <summary>
            /// An object that is not this entity type passes with the initial success result and no
            /// checks.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var healthConditionJoinHealthInfo = to_delete as HealthConditionJoinHealthInfo;

                if (healthConditionJoinHealthInfo == null) return results;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string msg = "";

                    // Looks up medication category links that reference this record, inside a
                    // read-committed scope.
                    var associatedHealthMedicationCategoryJoinHealthInfos = HealthMedicationCategoryJoinHealthInfo.App.GetByHealthConditionJoinHealthInfoID(healthConditionJoinHealthInfo.HealthConditionJoinHealthInfoID, null);

                    // A null result or zero records lets the delete go ahead. For example, 3 links
                    // produce "Cannot delete because <b>3</b> Medication is using this as its
                    // Taken For condition."
                    if (associatedHealthMedicationCategoryJoinHealthInfos != null && associatedHealthMedicationCategoryJoinHealthInfos.TotalRecords > 0)
                        results += ValidationResult.Exception($"Cannot delete because <b>{associatedHealthMedicationCategoryJoinHealthInfos.TotalRecords}</b> Medication is using this as its Taken For condition.");

                    if (!string.IsNullOrEmpty(msg) && results.WasSuccessful)
                        results.AddResult(
                        new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Attention,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + msg
                        });

                    // The scope is completed only when no blocking result was added; otherwise it
                    // is disposed without completing.
                    if (results.WasSuccessful)
                        scope.Complete();

                    return results;
                }
            }

        }

        /// <summary>
        /// Serializes to XML under the type name HealthConditionJoinHealthInfoFull.
        /// </summary>
        [System.Xml.Serialization.XmlType("HealthConditionJoinHealthInfoFull", Namespace = "https://www.jalmevo.com/schemas/HealthConditionJoinHealthInfoFull")]
        public class Full : HealthConditionJoinHealthInfo, IExtend<HealthConditionJoinHealthInfo, Full>
        {
            public Full() { }
            /// <summary>
            /// Fills this instance from obj through ApplicationCommon.Apply. NewWithPersonIntact
            /// uses this to wrap a plain instance.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// HealthConditionTitle and HealthInfoTitle match the display names given in the
            /// ForeignKey attributes on HealthConditionID and HealthInfoID.
            /// </summary>
            [DataField]
            [NiceName("Health Condition")]
            public string HealthConditionTitle { get; set; }

            [DataField]
            [NiceName("Health Info")]
            public string HealthInfoTitle { get; set; }

            /// <summary>
            /// PersonID, PersonTitle and HasFile match the keys returned by
            /// App.AdditionalSelections.
            /// </summary>
            [DataField]
            public Guid? PersonID { get; set; }

            [DataField]
            public string PersonTitle { get; set; }

            [DataField]
            public bool HasFile { get; set; }

            /// <summary>
            /// Details, DetailInfoDisplay and SeverityDisplay have no DataField attribute and are
            /// not set anywhere in this class.
            /// </summary>
            public List<PickListItem> Details { get; set; }

            public string DetailInfoDisplay { get; set; }

            public string SeverityDisplay { get; set; }
        }

        // PickList that is used for the HealthConditionJoinHealthInfo's
        public class HealthConditionJoinHealthInfoPickList : PickList
        {

            /// <summary>
            /// Results are sorted by Symptoms. A key that is not a ParameterDictionary is treated
            /// as empty, so all records are searched.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                QueryModifier modifiers = QueryModifier.EnsureDefaultSorting(null, "Symptoms");
                PagedResult<Full> objects = null;
                bool bDoSearch = true;

                ParameterDictionary pDict = key as ParameterDictionary ?? new ParameterDictionary();

                if (pDict != null && pDict.ContainsKey("HealthConditionJoinHealthInfoID"))
                {
                    // A non-null HealthConditionJoinHealthInfoID in the dictionary narrows the
                    // search to that record.
                    var aKey = pDict["HealthConditionJoinHealthInfoID"];
                    if (aKey != null) modifiers.AddSearch("HealthConditionJoinHealthInfoID", aKey.ToString());
                }

                if (bDoSearch)
                    objects = HealthConditionJoinHealthInfo.App.Search(modifiers);

                // With no matches the list holds a single "None to display" item whose value is
                // null, so callers never get an empty list.
                if (objects == null || objects.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", null)
                    };
                }

                // Each item's label is the record's Symptoms and its value is the ID as a string.
                foreach (var obj in objects)
                    items.Add(new PickListItem(Convert.ToString(obj.Symptoms), Convert.ToString(obj.HealthConditionJoinHealthInfoID)));

                return items;

            }

            /// <summary>
            /// Always reports this entity type, and the setter ignores any value assigned to it.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(HealthConditionJoinHealthInfo);
                }
                set { }
            }

            /// <summary>
            /// Finder mode opens HealthConditionJoinHealthInfoView.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    // set this to the finder
                    return typeof(HealthConditionJoinHealthInfoView);
                }
            }
        }

    }
}
