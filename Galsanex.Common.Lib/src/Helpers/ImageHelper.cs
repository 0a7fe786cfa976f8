using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Galsanex.Common.Lib.Helpers {
    public static class ImageHelper {
        public enum BloggerImageSize {
            Large,
            Small
        }

        private static string _defaultpath = "~/images/";
        public static string MissingImageVirtualPath {
            get {
                // Read once and cached for the process lifetime; a changed app setting takes
                // effect only after restart.
                if (null == _missing) {
                    string m = ConfigurationManager.AppSettings.Get("MissingImagePath");
                    if (!string.IsNullOrEmpty(m))
                        _missing = m;
                    else
                        _missing = _missingimage;
                }
                return _missing;
            }
        }
        private static string _missingimage = "~/images/missing_image.jpg";
        private static string _missing = null;

        private static string BlogTagImageVirtualPath {
            get {
                if (null == _blogimagepath) {
                    string m = ConfigurationManager.AppSettings.Get("BlogTagImageFormat");
                    if (!string.IsNullOrEmpty(m))
                        _blogimagepath = m;
                    else
                        _blogimagepath = _defaultpath + "blogs/";
                }
                return _blogimagepath;
            }
        }

        private static string _blogimagepath = null;

        private static string ForumImageVirtualPath {
            get {
                if (null == _forumimagepath) {
                    string m = ConfigurationManager.AppSettings.Get("ForumImageFormat");
                    if (!string.IsNullOrEmpty(m))
                        _forumimagepath = m;
                    else
                        _forumimagepath = _defaultpath + "forums/";
                }
                return _forumimagepath;
            }
        }
        private static string _forumimagepath = null;

        public static string BloggerImageVirtualPath {
            get {
                if (null == _bloggerimagepath) {
                    string m = ConfigurationManager.AppSettings.Get("BloggerImageFormat");
                    if (!string.IsNullOrEmpty(m))
                        _bloggerimagepath = m;
                    else
                        _bloggerimagepath = _defaultpath + "bloggers/{0}/{1}";
                }
                return _bloggerimagepath;
            }
        }
        private static string _bloggerimagepath = null;

        public static string BlogPostImageVirtualPath {
            get {
                if (null == _blogpostimagepath) {
                    string m = ConfigurationManager.AppSettings.Get("BlogPostImageFormat");
                    if (!string.IsNullOrEmpty(m))
                        _blogpostimagepath = m;
                    else
                        _blogpostimagepath = _defaultpath + "blog-posts/{0}/{1}";
                }
                return _blogpostimagepath;
            }
        }
        private static string _blogpostimagepath = null;

        /// <summary>
        /// Can Resolve a virtual path.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="page">The page.</param>
        /// <returns>System.String.</returns>
        public static string GetResolvedImageUrlFromVirtual(string url, Page page) {
            // Only "~" paths are accepted because MapPath and ResolveUrl both need an
            // application-relative path.
            if (!url.StartsWith("~"))
                throw new Exception("The image url must be virtual.");

            string path = HttpContext.Current.Server.MapPath(url);
            if (!File.Exists(path))
                url = MissingImageVirtualPath + "?missing=" + url;
            return page.ResolveUrl(url);
        }

        /// <summary>
        /// Makes the friendly.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="replaceSlashes">if set to <c>true</c> [replace slashes].</param>
        /// <returns>System.String.</returns>
        public static string MakeFriendly(string input, bool replaceSlashes) {
            return MakeFriendly(input, replaceSlashes, _defaultReplaceChar);
        }
        public static string MakeFriendly(string input, bool replaceSlashes, char replaceChar) {
            if (string.IsNullOrEmpty(input))
                return input;
            input = input.Trim();

            //Replace any "works" with a char we allow
            foreach (var word in _replacements.Keys)
                input = input.Replace(word, _replacements[word]);

            //Remove any illegal characters
            foreach (char c in _illegal)
                input = input.Replace(c, replaceChar);

            // Slashes are kept by default so a friendly value can still hold path segments.
            if (replaceSlashes)
                foreach (char c in _slashes)
                    input = input.Replace(c, replaceChar);

            return input;
        }
        private const string _illegal = "!@#$%^*()+=` ¼½¾¢¥£\"':;";
        private const string _slashes = @"\/";
        private const char _defaultReplaceChar = '-';
        private static Dictionary<string, string> _replacements = new Dictionary<string, string>() {
            {"...", ""},
            {"&", "and"},
            {"©", ""},
            {"®", ""},
            {"?", ""},
            {"…", ""},
        };

        public static string CreateThumb(string filepath, int width, int height, string ThumbFilenameSuffix) {
            if (!File.Exists(filepath))
                return null;

            string ext = Path.GetExtension(filepath);
            // ChangeExtension with "" leaves a trailing dot, for example "a/pic.png" gives
            // "a/pic.", which is cut next.
            string thumbpath = Path.ChangeExtension(filepath, "");

            // dirty hack to get around it though
            if (thumbpath.EndsWith("."))
                thumbpath = thumbpath.Substring(0, thumbpath.Length - 1);
            // Example: "a/pic.png" with suffix "_t" gives "a/pic_t.png", then the extension
            // becomes ".jpg" below.
            thumbpath = thumbpath + ThumbFilenameSuffix + ext;

            Image image = Image.FromFile(filepath);
            if (null != image) {
                int cropwidth = width;
                int cropheight = height;
                // Only the short side is scaled to the target; the long side overflows and is
                // clipped by the fixed-size bitmap.
                bool isWidth = image.Width > image.Height;
                if (isWidth) {
                    // Example: an 800x400 image for a 100x100 thumb gives difference 0.75, factor
                    // 0.25, drawn at 200x100 so the right half is cropped.
                    double difference = (image.Height - height) / (double)image.Height;
                    // A source smaller than the target is not scaled up; it is drawn at the target
                    // size given.
                    if (difference > 0) {
                        difference = 1.0 - difference;
                        cropwidth = (int)Math.Floor(image.Width * difference);
                    }
                } else {
                    double difference = (image.Width - width) / (double)image.Width;
                    if (difference > 0) {
                        difference = 1.0 - difference;
                        cropheight = (int)Math.Floor(image.Height * difference);
                    }
                }
                Bitmap thumb = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(thumb);
                g.DrawImage(image, 0, 0, cropwidth, cropheight);
                // The source is released before saving so the file is no longer locked by
                // Image.FromFile.
                image.Dispose();

                thumbpath = Path.ChangeExtension(thumbpath, ".jpg");
                // Always saved as JPEG regardless of the source format; a transparent source loses
                // its alpha.
                thumb.Save(thumbpath, ImageFormat.Jpeg);
                return thumbpath;
            } else {
                return null;
            }
        }

        public static class ImageRandomizer {
            public static string DefaultSearchPatternString = "*.gif;*.jpg;*.png";
            private static Random m_randomizer;

            /// <summary>
            /// Gets the random images.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="virtualRootPath">The virtual root path.</param>
            /// <param name="imagesToReturn">The images to return.</param>
            /// <returns>List&lt;System.String&gt;.</returns>
            /// <remarks>2013-04-12 create</remarks>
            public static List<string> GetRandomImages(string virtualPath, string virtualRootPath, int imagesToReturn, List<string> searchPatterns, bool showRandom, bool randomizeFinalImages) {
                List<string> vpathFinalImages = new List<string>();

                // add all the images available
                AddRandomImages(vpathFinalImages, virtualPath, imagesToReturn, searchPatterns, showRandom);

                // while index is not full and there is a parent to this path...then get it.
                while (vpathFinalImages.Count < imagesToReturn && Paths.HasVirtualParent(virtualPath, virtualRootPath)) {
                    // get virtual parent
                    virtualPath = Paths.GetVirtualParent(virtualPath, virtualRootPath);
                    AddRandomImages(vpathFinalImages, virtualPath, imagesToReturn, searchPatterns, showRandom);
                }

                // convert back to virtual
                Paths.ConvertDirectoriesToVirtualPaths(vpathFinalImages);

                // randomize the final images.
                if (randomizeFinalImages) {
                    // Passing true always throws, and only after all images were gathered.
                    throw new NotImplementedException("Randomizing the final list of images is not supported at this time.");
                }

                return vpathFinalImages;
            }

            /// <summary>
            /// Gets the random images.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="imagesToReturn">The images to return.</param>
            /// <param name="searchPatterns">The search patterns.</param>
            /// <param name="showRandom">if set to <c>true</c> [show random].</param>
            /// <returns>System.Collections.Generic.List&lt;System.String&gt;.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static List<string> GetRandomImages(string virtualPath, string virtualRootPath, int imagesToReturn, List<string> searchPatterns, bool showRandom) {
                return GetRandomImages(virtualPath, virtualRootPath, imagesToReturn, searchPatterns, showRandom, false);
            }

            /// <summary>
            /// Gets the random images.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="imagesToReturn">The images to return.</param>
            /// <param name="searchPatterns">The search patterns.</param>
            /// <param name="showRandom">if set to <c>true</c> [show random].</param>
            /// <returns>System.Collections.Generic.List&lt;System.String&gt;.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static List<string> GetRandomImages(string virtualPath, string virtualRootPath, int imagesToReturn, string searchPatterns, bool showRandom) {
                // A trailing ";" yields an empty pattern, which Directory.GetFiles treats as
                // matching nothing.
                List<string> ssp = new List<string>(searchPatterns.Split(';'));
                return GetRandomImages(virtualPath, virtualRootPath, imagesToReturn, ssp, showRandom);
            }

            /// <summary>
            /// Gets the random images.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="imagesToReturn">The images to return.</param>
            /// <param name="showRandom">if set to <c>true</c> [show random].</param>
            /// <returns>List&lt;System.String&gt;.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static List<string> GetRandomImages(string virtualPath, string virtualRootPath, int imagesToReturn, bool showRandom) {
                return GetRandomImages(virtualPath, virtualRootPath, imagesToReturn, DefaultSearchPatternString, showRandom);
            }

            /// <summary>
            /// Gets the random images.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="imagesToReturn">The images to return.</param>
            /// <returns>List&lt;System.String&gt;.</returns>
            /// <remarks>2013-04-15 create.</remarks>
            public static List<string> GetRandomImages(string virtualPath, string virtualRootPath, int imagesToReturn) {
                return GetRandomImages(virtualPath, virtualRootPath, imagesToReturn, true);
            }

            /// <summary>
            /// Adds random images to the list of images given a virtual path and maximum images to return.
            /// </summary>
            /// <param name="vpathFinalImages">The = new list&lt; string&gt;().</param>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="imagesToReturn">The images to return.</param>
            /// <param name="searchPatterns">The search patterns.</param>
            /// <param name="showRandom">if set to <c>true</c> [show random].</param>
            /// <remarks>2013-04-15 create</remarks>
            private static void AddRandomImages(List<string> vpathFinalImages, string virtualPath, int imagesToReturn, List<string> searchPatterns, bool showRandom) {
                List<string> dImages = GetAllImages(virtualPath, searchPatterns);

                // add images until we are full or there are none left to add
                while (vpathFinalImages.Count < imagesToReturn && dImages.Count > 0) {
                    // get a random number between 0 and count-1
                    int theIndex = showRandom ? GetRandomNumber(dImages.Count) : 0;
                    vpathFinalImages.Add(dImages[theIndex]);

                    // remove at index
                    dImages.RemoveAt(theIndex);
                }
            }

            /// <summary>
            /// Gets all the images in the local directory.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="searchPatterns">The search patterns.</param>
            /// <returns>List&lt;System.String&gt;.</returns>
            /// <remarks>2013-04-15 create</remarks>
            private static List<string> GetAllImages(string virtualPath, List<string> searchPatterns) {
                List<string> dirImages = new List<string>();

                string DirectoryOfImages = Paths.VirtualToDirectory(virtualPath);

                // ensure folders exist etc.
                if (Directory.Exists(DirectoryOfImages)) {
                    // read all the files with the "tyoe" defined in this folder
                    foreach (string pattern in searchPatterns) {
                        // Enumerates all the files
                        dirImages.AddRange(Directory.GetFiles(DirectoryOfImages, pattern));
                    }
                }
                return dirImages;
            }

            /// <summary>
            /// Gets the randomizer.
            /// </summary>
            /// <value>The randomizer.</value>
            /// <remarks>2013-04-15 create</remarks>
            private static Random Randomizer {
                get {
                    // Lazily created and shared without locking; System.Random is not thread-safe
                    // across concurrent requests.
                    if (m_randomizer == null)
                        m_randomizer = new Random();

                    return m_randomizer;
                }
            }

            /// <summary>
            /// Gets a random number up to a max number
            /// </summary>
            /// <param name="maxValue">The max value.</param>
            /// <returns>System.Int32.</returns>
            /// <remarks>2013-04-15 create</remarks>
            private static int GetRandomNumber(int maxValue) {
                return Randomizer.Next(maxValue);
            }
        }

        public static class Paths {
            public static string DefaultVirtualRootPath = "~/";

            /// <summary>
            /// Virtuals to directory.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <returns>System.String.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static string VirtualToDirectory(string virtualPath) {
                return HttpContext.Current.Server.MapPath(virtualPath);
            }

            /// <summary>
            /// Gets the directory of virtual path.  The parameter must be in the form: ~/<component/>
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <returns>System.String.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static string GetDirectoryOfVirtualPath(string virtualPath) {
                if (string.IsNullOrEmpty(virtualPath))
                    throw new Exception("GetDirectoryOfVirtualPath requires a NON null/empty string");
                if (!virtualPath.StartsWith("~/"))
                    throw new Exception("GetDirectoryOfVirtualPath requires a virtual path that starts with ~/");
                if (!virtualPath.EndsWith("/"))
                    virtualPath = virtualPath.Substring(0, virtualPath.LastIndexOf("/") + 1);

                return virtualPath;
            }

            /// <summary>
            /// Gets the virtual parent.  Basically goes up one level in the virtual pathing...to peek out at the parent directory.
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="virtualRootPath">The virtual root path.</param>
            /// <returns>System.String.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static string GetVirtualParent(string virtualPath, string virtualRootPath) {
                // Make Uniform
                virtualPath = GetDirectoryOfVirtualPath(virtualPath);
                virtualRootPath = GetDirectoryOfVirtualPath(virtualRootPath);

                // validate we arent already going above
                if (virtualPath.CompareTo(virtualRootPath) == 0)
                    throw new Exception(string.Format("Virtual path '{0}' does not have a parent above '{1}'", virtualPath, virtualRootPath));

                // we need to take off the trailing slash
                virtualPath = virtualPath.Substring(0, virtualPath.Length - 1);
                virtualPath = virtualPath.Substring(0, virtualPath.LastIndexOf("/") + 1);
                return virtualPath;
            }

            /// <summary>
            /// Determines whether [has virtual parent] [the specified virtual path].
            /// </summary>
            /// <param name="virtualPath">The virtual path.</param>
            /// <param name="virtualRootPath">The virtual root path.</param>
            /// <returns><c>true</c> if [has virtual parent] [the specified virtual path]; otherwise, <c>false</c>.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static bool HasVirtualParent(string virtualPath, string virtualRootPath) {
                // get the directory path we might be at
                virtualPath = GetDirectoryOfVirtualPath(virtualPath);
                virtualRootPath = GetDirectoryOfVirtualPath(virtualRootPath);
                // Paths that never reach the root compare unequal forever; GetRandomImages then
                // climbs until "~/" has no slash left before it and throws.
                return virtualPath != virtualRootPath;
            }

            /// <summary>
            /// Converts the directories to virtual paths.
            /// </summary>
            /// <param name="theList">The list.</param>
            /// <returns>List&lt;System.String&gt;.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static List<string> ConvertDirectoriesToVirtualPaths(List<string> theList) {
                // get the remove path from the server location
                int removePathLength = HttpContext.Current.Server.MapPath("~/").Length;
                // remove the path
                for (int i = 0; i < theList.Count; i++) {
                    // "&" and "®" are rewritten to match names produced by MakeFriendly, so the
                    // URL differs from the file name on disk.
                    theList[i] = string.Format("~/{0}", theList[i].Substring(removePathLength).Replace("\\", "/").Replace("&", "and").Replace("®", ""));
                }
                return theList;
            }

            /// <summary>
            /// Virtuals the path from site map node.
            /// </summary>
            /// <param name="siteMapNode">The site map node.</param>
            /// <returns>System.String.</returns>
            /// <remarks>2013-04-15 create</remarks>
            public static string VirtualPathFromSiteMapNode(SiteMapNode siteMapNode) {
                string virtualPathBuilder = "";
                if (siteMapNode != null) {
                    while (true) {
                        // Each title is prepended, so the result reads root-first, for example
                        // "~/Products/Blue-Widgets/".
                        virtualPathBuilder = siteMapNode.Title.Replace(" ", "-").Replace("/", "-") + "/" + virtualPathBuilder;
                        // The root node is never added, so the path starts at the first level
                        // below it.
                        if (siteMapNode.ParentNode == null || siteMapNode.ParentNode.ParentNode == null) {
                            break;
                        } else {
                            siteMapNode = siteMapNode.ParentNode;
                        }
                    }
                }
                return string.Format("~/{0}", virtualPathBuilder);
            }

            /// <summary>
            /// Gets the daily backup file name.  This allows a backup for a development date can only occur once a day.
            /// </summary>
            /// <param name="fileSyntaxFormatString">The file syntax format string.</param>
            /// <returns>System.String.</returns>
            /// <remarks>2013-08-15 create</remarks>
            public static string GetDailyBackupFileName(string fileSyntaxFormatString) {
                // for the day
                return string.Format(fileSyntaxFormatString, DateTime.Now.ToString("yyyyMMdd"));
            }
        }
    }
}
