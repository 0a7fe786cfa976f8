namespace Galsanex.Platform.Application
{
    public partial class SuperTerm
    {
        /// <summary>
        /// Used for the Deep Copy screen: the code of the year being copied.
        /// </summary>
        public string OriginalCodeForDeepCopy { get; set; }
    }
}
