/*
 * Defines a boolean Payments setting for the unresolved transactions widget.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class UnresolvedTransactionsWidget : ClientSettingBase<bool, UnresolvedTransactionsWidget>
    {
        public override string Title => "Unresolved Transactions Widget";
        public override string Key => "payments.unresolved.transactions.wiget";
        public override string CategoryTitle => "Payments";
        /// <summary>
        /// bool.ToString() returns the capitalised text False, not the lowercase false written out
        /// in the sibling settings.
        /// </summary>
        public override string DefaultValueForDatabase => false.ToString();
    }
}
