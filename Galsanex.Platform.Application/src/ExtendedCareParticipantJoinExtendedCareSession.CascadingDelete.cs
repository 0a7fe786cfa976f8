using System;
using System.Linq;
using System.Transactions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class ExtendedCareParticipantJoinExtendedCareSession
	{
		/// <summary>
		/// CascadingDelete Attribute, used to generate UI deletes determine validation
		/// of foreign-key relationships, and to implement behavior when a foreign-key validation
		/// fails.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// OnBeforeDelete Will try to find references in child tables
			/// so we can say if we are not a leaf node.  It will also call
			/// any deletes that cascade from that point.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;


				//We need to get the object asking for the delete.
				ExtendedCareParticipantJoinExtendedCareSession lto_delete = to_delete as ExtendedCareParticipantJoinExtendedCareSession;
				// Returns success without doing anything when the object is not of this type.
				if (lto_delete == null) { return vrc; }


				// Read-committed scope. Nothing references this record, so it has no child deletes
				// to run.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{

					//--
					//-- Nothing to do, this is a leaf node.
					//--


					//--
					//-- Present users with what they are about to do.
					//--
					String message = "";
					// A confirmation is requested only when a message has been gathered.
					if (!String.IsNullOrEmpty(message) && vrc.WasSuccessful)
						{ vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + message }); }
					//--

					if (vrc.WasSuccessful)
					{
						// The scope is completed only when validation succeeded. If it is disposed
						// without Complete, the transaction rolls back.
						scope.Complete();
					}
				}
				return vrc;
			}
		}
	}
}
