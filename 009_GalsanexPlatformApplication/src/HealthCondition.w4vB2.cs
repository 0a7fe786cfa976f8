namespace Galsanex.Platform.Application
{
    public partial class HealthCondition
    {
        public partial class Full
        {
            /// <summary>Set on the report's parameters form: leave this condition out of the report.</summary>
            public bool ExcludeCondition { get; set; }
        }
    }
}
