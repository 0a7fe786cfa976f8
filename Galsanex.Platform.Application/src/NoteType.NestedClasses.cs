/*
 * Guards deletion of a note type and exposes it as a full record and as a pick list. Before a
 * delete, the nested hook counts the notes that reference the type inside a read-committed
 * transaction scope and returns a failing result if any exist. The pick list runs a title-sorted
 * search and turns each result into a title and ID pair for selection controls.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  [HasDefaultTrait]
  [GenerateNiceView]
  [GenerateOrder(new string[] { "NoteTypeID", "Title", "Default" })]
  [NoteType.CascadingDelete]
    public partial class NoteType
    {
        /// <summary>
        /// This class checks related objects before the NoteType is deleted.
        /// 
        /// RELATED OBJECTS
        /// //////////////////////////////////////////////////////
        /// NoteType -> Note
        /// //////////////////////////////////////////////////////
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Any object that is not a NoteType gets an empty success back, so it passes through
            /// with no checks.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, Boolean Confirmed, System.Data.Linq.DataContext ctx)
            {
           
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                NoteType o = to_delete as NoteType;
                
                if (o == null)
                    return vrc;

                // The scope is completed only when validation succeeds, so disposing it without
                // completion rolls back the transaction.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {     
                    string Msg = "";
                    int TotaluNotes = 0;

                    var notes = Note.App.GetByNoteTypeID(o.NoteTypeID, null);
                    // TotalRecords is nullable, so it is checked and unwrapped before use. For
                    // example, 3 referencing notes add an exception result reading "Cannot delete
                    // because <b>3</b> Notes are using this Note Type." and the delete is blocked.
                    if(notes != null && notes.TotalRecords > 0)
                    {
                        TotaluNotes = notes.TotalRecords.GetValueOrDefault();
                        if(TotaluNotes > 0)
                          vrc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Notes are using this Note Type.", notes.TotalRecords));
                    }
                          
                          // used for confirmation to delete by looking at the number of effected objects
                    if (!string.IsNullOrEmpty(Msg) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + Msg });

                    if (vrc.WasSuccessful)
                        scope.Complete();
                    return vrc;
                }

            }
        }

		// The derived record type serves as the Full result of searches. Its object and array
		// constructors both pass their argument to ApplicationCommon.Apply together with this
		// instance.
		[XmlType("NoteTypeFull", Namespace = "https://www.vendor.example/schemas/NoteTypeFull")]
		public class Full : NoteType, IExtend<NoteType, NoteType.Full>{
			public Full(){
				      }
			public Full(object obj){
				ApplicationCommon.Apply(this, obj);
			}
			public Full(object[] args){
				ApplicationCommon.Apply(this,args);
			}

                		}
        #region NOTETYPEPICKLIST BEGIN
        public class NoteTypePickList : PickList
        {
            /// <summary>
            /// The key argument is not used, so every note type is listed, sorted by Title. An
            /// empty search gives a single "None to display" item rather than an empty list. Each
            /// other item shows the Title and carries the NoteTypeID as a string.
            /// </summary>
            public override List<PickListItem> GetItems(Object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<NoteType.Full> all = null;
                bool result = true;

                if (result) all = NoteType.App.Search(qm);

                if (all == null || all.TotalRecords == 0)
                return new List<PickListItem>() { new PickListItem("None to display")};
            
                foreach (var r in all) items.Add(new PickListItem((r.Title.ToString()), r.NoteTypeID.ToString()));

                return items;
            }

            public override Type OperatingOnType
            {
                get { return typeof(NoteType); }
                // The setter discards its value, so the operating type stays NoteType.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.NoteTypeView); }
            }
        }
        #endregion NOTETYPEPICKLIST END
	}
}
