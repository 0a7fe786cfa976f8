using System;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    public partial class tw_LeadContractLineItem
    {
        private Guid? _ProgramID;

        [Column(Storage = "_ProgramID", DbType = "UniqueIdentifier")]
        public Guid? ProgramID
        { get { return _ProgramID; } set { if (_ProgramID != value) { SendPropertyChanging(); _ProgramID = value; SendPropertyChanged("ProgramID"); } } }
    }
}
