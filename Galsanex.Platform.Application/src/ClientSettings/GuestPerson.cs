/*
 * Holds a nullable Guid titled Guest Person under invoices.guestperson, grouped with the Invoices
 * settings.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class GuestPerson : ClientSettingBase<Guid?, GuestPerson>
    {
        public override string Title => "Guest Person";
        public override string Key => "invoices.guestperson";
        public override string CategoryTitle => "Invoices";
    }
}
