using Galsanex.Common.Lib.Validation;
#if !DEVICE
using System.Data.Linq;
#endif

namespace Galsanex.Common.Lib.Application
{
    public class CascadingDelete : TraitAttribute
    {
        public string ConfirmationMessage
        {
            get
            {
                return _ConfirmationMessage;
            }
            set
            {
                _ConfirmationMessage = value;
            }
        }
        private string _ConfirmationMessage = "Are you sure you want to delete this record?";

        public CascadingDelete() { }

        public CascadingDelete(string ConfirmationMessage)
        {
            this.ConfirmationMessage = ConfirmationMessage;
        }

        public virtual ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
        {
            return ValidationResultCollection.Success;
        }

        public virtual ValidationResultCollection OnDelete(DataContext ctx, object to_delete)
        {
            return ValidationResultCollection.Success;
        }

        public virtual ValidationResultCollection OnAfterDelete(object object_deleted)
        {
            return ValidationResultCollection.Success;
        }
    }
}
