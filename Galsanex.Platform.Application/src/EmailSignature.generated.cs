/*
 * Defines the email signature record mapped to tw_EmailSignature, along with its CRUD logic, its
 * delete guard, an extended Full type and a picklist. Creating, copying and updating go through
 * the nested App class. App can also build a non-clashing title, and it links a signature to an
 * email account when an update carries an EmailAccountID. A delete is refused while any email
 * account still points at the signature. The picklist offers signatures by title, with their IDs
 * as values.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Data.SqlTypes;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Lib.Security;

	/// <summary>
	/// The nested CascadingDelete class runs before a signature is deleted and can block the
	/// delete.
	/// </summary>
	[EmailSignature.CascadingDelete]
	public class EmailSignature : GalsanexPlatformObject<EmailSignature, Data.tw_EmailSignature>
	{


        /// <summary>
        /// A new record gets a fresh Guid as its key, and the key is hidden and read-only in forms.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Email Signature")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        
        public Guid EmailSignatureID { get; set; }


        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(150), NewValue("")]
        
        public string Title { get; set; }


        [IsRequired]
        [NiceName("SignatureHTML")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsHtmlEditor]
        [NewValue("")]
        
        public string SignatureHTML { get; set; }


        /// <summary>
        /// This field is optional. It is picked from the user picklist by ID and shown through the
        /// User's UserName as OwnerUserTitle.
        /// </summary>
        [NiceName("Owner User","Who is allowed to make changes to this signature after creation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.ByID)]
        [ForeignKey(typeof(Galsanex.Platform.Application.User), "UserName", "OwnerUserTitle", "Owner User")]
        public Nullable<Guid> OwnerUserID { get; set; }


        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
        [NewValue(true)]
        
        public bool Active { get; set; }


        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NowDateTime)]
        
        public DateTime Created { get; set; }


        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Nullable<Guid> CreatedBy { get; set; }


        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NowDateTime)]
        
        public DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Nullable<Guid> ModifiedBy { get; set; }




        public EmailSignature() : base() { }
	
        public EmailSignature(Data.tw_EmailSignature obj) : base(obj) { }


        /// <summary>
        /// Each call opens a new PlatformDataContext with a 36000-second (ten hour) command
        /// timeout, and the caller owns the context and disposes it.
        /// </summary>
        public override DataContext GetDataContext()
        {
            var data_context = new Data.PlatformDataContext(base.GetConnectionString());
            data_context.CommandTimeout = 36000;
            return data_context;
        }

        /// <summary>
        /// Static code cannot call the instance GetDataContext, so this builds a throwaway instance
        /// to reach it. Callers such as GetSafeAccountTitle dispose the result with a using block.
        /// </summary>
        protected static new Data.PlatformDataContext NewDataContext
        {
            get
            {
                return (new EmailSignature()).GetDataContext() as Data.PlatformDataContext;
            }
        }

        /// <summary>
        /// This always throws, so any caller asking for this type's system class ID fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type EmailSignature does not have its SystemClassId set!");
        }


		public override string SecurableName
        {
            get
            {
                return "EmailSignature";
            }
        }

        public class App : GalsanexCrudApplicationLogic<EmailSignature, Data.tw_EmailSignature, EmailSignature.Full, Guid, EmailSignature.App>
        {

            #region Methods

            /// <summary>
            /// Adds a column named UserID, holding the logged-in user's ID, to each selected row.
            /// The name matches the UserID property on Full.
            /// </summary>
            public override Dictionary<String, Expression<Func<Data.tw_EmailSignature, Object>>> AdditionalSelections(DataContext Context)
            {
                var columns = new Dictionary<String, Expression<Func<Data.tw_EmailSignature, Object>>>();

                columns.Add("UserID", p => User.App.GetLoggedIn().UserID);

                return columns;
            }

            
        /// <summary>
        /// Loads the original and throws if it does not exist. It then builds a new record whose
        /// field values come from the original and saves it through App.Update.
        /// </summary>
        public static ValidationResultCollection Copy(Guid EmailSignatureID)
        {
            var Results = ValidationResultCollection.Success;

            EmailSignature original = App.Get(EmailSignatureID);
            if (original == null)
                throw new Exception("The email signature provided to Copy does not exist!");

            var copy = EmailSignature.App.New();

            // The key generated by New is kept here and put back after copying, so the copy does
            // not take the original's ID.
            var copy_pk = copy.EmailSignatureID;
            
            Extension.CopyProperties(copy, original);
            copy.EmailSignatureID = copy_pk;

            // For example, a title of "Sales" becomes "Sales (Copy)".
            copy.Title += " (Copy)";

            Results += EmailSignature.App.Update(copy);

            return Results;
        }

            /// <summary>
            /// Returns RequestedAccountTitle unchanged when no other signature's title starts with
            /// it. Otherwise it appends a hyphen and a number one above the highest trailing number
            /// found.
            /// </summary>
            public static String GetSafeAccountTitle(String RequestedAccountTitle, Nullable<Guid> ThisEmailSignatureID)
            {
                using (var db = NewDataContext)
                {
                    var qm = new QueryModifier();
                    qm.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter());

                    // The signature being edited is left out of the search, so keeping its own
                    // title does not count as a clash.
                    var found_title = (from x in EmailSignature.App.search_query(db, null) where (x.EmailSignatureID != ThisEmailSignatureID)&&(x.Title.StartsWith(RequestedAccountTitle)) select x).ToList();
                    if (found_title == null || found_title.Count == 0)
                        return RequestedAccountTitle;

                    List<int> numbers = new List<int>();

                    // Only the last character of each matching title is read. A digit counts as
                    // itself, except 0, which counts as 1, and any other character counts as 1.
                    // For example, existing titles "Sales" and "Sales-2" give 1 and 2, so the
                    // result is "Sales-3".
                    foreach (var aa in from x in found_title select x.Title.Substring(x.Title.Length - 1, 1))
                    {
                        int i = 0;
                        if (int.TryParse(aa, out i))
                        {
                            if (i == 0) numbers.Add(1);
                            else numbers.Add(i);
                        }
                        else numbers.Add(1);

                        i = 0;
                    }

                    var RetVal = string.Format("{0}-{1}", RequestedAccountTitle, (numbers.Max() + 1).ToString());

                    return RetVal;
                }
            }

            /// <summary>
            /// Applies the changes through the base CRUD update. If the changes include a non-null
            /// EmailAccountID, it then sets that account's EmailSignatureID to this signature.
            /// Results from both updates are merged, and the account update runs whatever the first
            /// result was.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var Results = ValidationResultCollection.Success;
                Results += GalsanexCrudApplicationLogic<EmailSignature, Data.tw_EmailSignature, EmailSignature.Full, Guid, EmailSignature.App>.Update(PrimaryKeyID, Changes);

                if (Changes.ContainsKey("EmailAccountID"))
                {
                    var SelectedAccountID = Changes.GetValueOr<Nullable<Guid>>("EmailAccountID", null);
                    if (SelectedAccountID != null)
                    {
                        var Parameters = new ParameterDictionary();
                        Parameters["EmailSignatureID"] = PrimaryKeyID;

                        Results += Galsanex.Platform.Application.EmailAccount.App.Update(SelectedAccountID.Value, Parameters);
                    }
                }

                return Results;
            }
            


            #endregion
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete:Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not an EmailSignature pass with a success result. For a signature,
            /// it counts the email accounts that reference it inside a read-committed transaction.
            /// Any count above zero adds an exception result that stops the delete.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var Results = ValidationResultCollection.Success;

                var rm = to_delete as EmailSignature;
                if (rm == null)
                {
                    return Results;
                }

                using (var ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    var additional_messages = "";
                    
                    var AttachementInstances = EmailAccount.App.GetByEmailSignatureID(rm.EmailSignatureID, null);
                    // The null-conditional check treats a null search result as having no
                    // references.
                    if (AttachementInstances?.TotalRecords > 0)
                        Results += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Email Accounts are using this Email Signatures for Email Signature", AttachementInstances.TotalRecords));


                    if (!String.IsNullOrEmpty(additional_messages) && Results.WasSuccessful)
                        Results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WarnUser_HasOk_Cancel, Message = "Are you sure you want to delete this record?<br/><br/>" + additional_messages });

                    // The transaction is completed only when no blocking result was added.
                    // Otherwise it is disposed without completing.
                    if (Results.WasSuccessful)
                        ts.Complete();

                    return Results;
                }
            }

        }

        /// <summary>
        /// Adds account, upload and user fields that the base table record does not hold. UserID
        /// matches the column added in AdditionalSelections.
        /// </summary>
        [System.Xml.Serialization.XmlType("EmailSignatureFull", Namespace = "https://www.jalmevo.example/schemas/EmailSignatureFull")]
        public class Full : EmailSignature, Galsanex.Common.Lib.Application.IExtend<EmailSignature, EmailSignature.Full>
        {
            public Full() : base() { }

            /// <summary>
            /// These constructors copy values from the given object or objects onto the new
            /// instance through ApplicationCommon.Apply.
            /// </summary>
            public Full(System.Object obj) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new[] { obj }); }
            public Full(System.Object[] args) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args); }

            public Nullable<Guid> EmailAccountID { get; set; }
            public String EmailAccountTitle { get; set; }
            public bool Uploaded { get; set; }
            public Guid UserID { get; set; }

        }

        public class EmailSignaturePickList : Galsanex.Common.Admin.Views.PickList
        {

            /// <summary>
            /// Lists the signatures in the PagedData of an unfiltered search, using the title as
            /// text and the ID string as value. The key argument does not narrow the results.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var SearchParems = key as ParameterDictionary;

                var emailsignature = EmailSignature.App.Search(null).PagedData;
                var RetVal = new List<PickListItem>();
                foreach (var x in emailsignature)
                {
                    RetVal.Add(new PickListItem(x.Title, x.EmailSignatureID.ToString()));
                }

                return RetVal;
            }

            /// <summary>
            /// This is fixed to EmailSignature, and any assignment is ignored.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(EmailSignature);
                }
                set { }
            }

            /// <summary>
            /// Reports EmailSignatureView as the finder type for this picklist.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.EmailSignatureView);
                }
            }
        }
	}
}
