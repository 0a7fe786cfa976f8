namespace Galsanex.Platform.Application
{
    public partial class HealthMedicationCategory
    {
        public partial class Full
        {
            /// <summary>Set on the report's parameters form: leave this category out of the report.</summary>
            public bool ExcludeCategory { get; set; }
        }
    }
}
