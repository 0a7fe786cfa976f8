/*
 * Wraps a single EmailTarget, which holds an address and related IDs.
 */
namespace Galsanex.Platform.Application {
    public class EmailResult {

        /// <summary>
        /// Starts null, since nothing here assigns it.
        /// </summary>
        public EmailTarget Target { get; set; }

    }

}
