using System.Transactions;
using JalmeVo.ORM.General;
using JalmeVo.ORM.People;
using JalmeVo.ORM.Financial.PaymentManagement;
using JalmeVo.BOL.Extensions;
using JalmeVo.BOL.Base;
using JalmeVo.BOL;
using JalmeVo.BOL.Repositories;
using JalmeVo.Common.CommonTasks;
using JalmeVo.ORM.Development.Messaging;
using JalmeVo.BOL.Mail;
using JalmeVo.BOL.Scripting;
using TM = JalmeVo.Utility.TokenizedMail;
using JalmeVo.ORM.MetaData;
using JalmeVo.Modules.Communication.Scripting;
using JalmeVo.BOL.ProcessLogging;

using JalmeVo.BOL.Forms;
using JalmeVo.ORM.Development.Messaging;
using JalmeVo.BOL.FinancialAid;
using JalmeVo.ORM.ApplicationRoles;
using JalmeVo.BOL.Mail;
using JalmeVo.Utility;

namespace Galsanex.Platform.Application
{
    public partial class DonationWidget
    {

        /// <summary>
        /// Sets nothing, so every field of this partial class keeps its type's default unless it
        /// has an initializer where it is declared.
        /// </summary>
        public DonationWidget()
        {
        }


    }
}
