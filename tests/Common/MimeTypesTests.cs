/*
 * Checks that MimeTypes maps a lower-case extension to its content type, that any other extension
 * falls back, and that an empty extension gives null.
 */
using Galsanex.Common.Lib.Net;
using Xunit;

namespace Galsanex.Tests.Common
{
    public class MimeTypesTests
    {
        [Fact]
        public void FileNameGivesItsContentTypeAndUnknownExtensionsFallBack()
        {
            Assert.Equal("image/jpeg", MimeTypes.DeriveFromFilename("photo.jpg"));
            // The lookup is case-sensitive, so the upper-case extension gets the fallback and not
            // the image type.
            Assert.Equal("application/unknown", MimeTypes.DeriveFromFilename("photo.JPG"));
            Assert.Null(MimeTypes.GetMimeTypeByFileExtension(""));
        }
    }
}
