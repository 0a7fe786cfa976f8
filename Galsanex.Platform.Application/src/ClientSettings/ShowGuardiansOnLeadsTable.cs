/*
 * Defines a boolean Leads setting for showing guardians on the leads table, under the key
 * leads.show-guardians. Its database default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowGuardiansOnLeadsTable : ClientSettingBase<bool, ShowGuardiansOnLeadsTable>
    {
        public override string Title => "Show Guardians on Leads Table";
        public override string Key => "leads.show-guardians";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
