/*
 * Stores images as binary rows attached to a parent record, which is identified by a parent ID and
 * the parent's system class ID, and provides the query, save, delete and image-processing
 * operations for them. Picture holds the mapped fields, and Picture.App is a static logic layer
 * built on the base class's New, Search, Update and Delete. Multi-row writes run in read-committed
 * transactions that commit only when every step succeeded. Uploaded files and zip entries pass
 * through Process, which decodes them, shrinks them to at most 1024 pixels on the longer side and
 * re-encodes them as JPEG before Reconcile stores them on the parent. Full adds a parent title,
 * Composite pairs a target Picture with a join Picture, and PicturePickList lists picture IDs for
 * selection.
 */
namespace Galsanex.Platform.Application
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Xml.Serialization;
    using System.Web;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Platform.Application.Views;
    using System.Drawing.Drawing2D;
    using System.Drawing;
    using System.IO;
    using System.Drawing.Imaging;
    using System.Transactions;
    using System.IO.Compression;

    #endregion // Using Directives

    /// <summary>
    ///     The Picture Object class.
    /// </summary>
    public class Picture
        : GalsanexPlatformObject<Picture, tw_Picture>
    {
        /// <summary>
        /// Primary key; the NewValue attribute asks for a fresh GUID on new instances, and the
        /// Hidden and Disabled attributes keep it out of editable forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NEW_GUID)]
        [IsRequired]
        [NiceName("Picture")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid PictureID
        {
            get;
            set;
        }

        /// <summary>
        /// ID of the owning record; together with ParentSystemClassID it says which record and
        /// which kind of record the picture belongs to, as the Person and Lead class IDs passed by
        /// Import show.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        public Guid ParentID
        {
            get;
            set;
        }

        /// <summary>
        /// System class ID of the owning record's type, so that one ParentID column can point at
        /// records of different classes.
        /// </summary>
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        public int ParentSystemClassID
        {
            get;
            set;
        }

        /// <summary>
        /// Encoded image bytes; pictures stored through Reconcile hold the JPEG output of Process.
        /// </summary>
        [IsRequired]
        [NiceName("Image Data")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        public Binary ImageData
        {
            get;
            set;
        }

        /// <summary>
        /// Stamped with the current date on new instances; GetPictureForAsBitmap and GetURIData
        /// order by it to choose the oldest picture of a parent.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue (NewValue.SpecialValue.NEW_DATE)]
        public DateTime Created
        {
            get;
            set;
        }

        [NiceName("Created By")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy
        {
            get;
            set;
        }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue (NewValue.SpecialValue.NEW_DATE)]
        public DateTime Modified
        {
            get;
            set;
        }

        [NiceName("Modified By")]
        [Sortable(true)]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy
        {
            get;
            set;
        }              

        #region Constructors
    
        /// <summary>
        ///     Constructs an instance of the Picture class. 
        /// </summary>
        public Picture() : base()
        {
        }

        /// <summary>
        ///     Constructs an instance of the Picture class. 
        /// </summary>
        public Picture( tw_Picture obj ) : base( obj )
        {
        }

        #endregion // Constructors
    
        #region Overrides

        /// <summary>
        ///     Gets the DataContext instance associated with this object.
        /// </summary>
        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a single command up to ten hours.
            return new PlatformDataContext( this.GetConnectionString() ) { CommandTimeout = 36000 };
        }
    
        /// <summary>
        ///     DataContext for querying objects of type Picture.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Each read builds a new context from a throwaway Picture's connection string, so
                // callers own it and dispose it, as the using blocks in App do.
                return new Picture().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        ///     Returns the system class id of this class type; it is not set for Picture.
        /// </summary>
        public override int GetSystemClassId()
        {
            // Picture has no class ID of its own, so any caller asking for one gets this exception
            // instead of a value.
            throw new System.Exception( "The type Picture does not have its SystemClassId set!" );
        }

        public override string SecurableName { get { return "Picture"; } }

        #endregion // Overrides
  
        /// <summary>
        ///     Logic for Picture class instances.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<
                                        Picture              // Linq Object
                                      , tw_Picture           // Table Object
                                      , Picture.Full           // Full Object
                                      , Guid   // Primary Key Type
                                      , App // Application Class
                                      >
        {
            /// <summary>
            /// Limit, in pixels, on the longer side of images that pass through Process.
            /// </summary>
            private const int _max_pixels = 1024;
            /// <summary>
            /// Compared with the lower-cased extension stripped of its dot, so "Photo.JPG" becomes
            /// "jpg" and is accepted.
            /// </summary>
            static readonly string[] _acceptable_types = { "png", "jpg", "jpeg", "bmp" };

            /// <summary>
            /// Creates a Picture through the base New and points it at the given parent; nothing is
            /// saved until Update is called.
            /// </summary>
            public static Picture New(Guid ParentID, int ParentSystemClassID)
            {                
                Picture n = New();
                n.ParentID = ParentID;
                n.ParentSystemClassID = ParentSystemClassID;
                return n;
            }

            /// <summary>
            /// A null modifier is replaced by a new one, but a modifier that is passed in gets the
            /// ParentID filter added to it, so reusing it keeps the filter. The filter type string
            /// is "System.Guid".
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Idempotent link: if the parent already has a picture with this ID, nothing is
            /// written and Success is returned; otherwise a new row with the given ID is saved
            /// under the parent.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid PictureID, Guid ParentID, int ParentSystemClassID)
            {
                bool Exists = false;
                PagedResult<Full> Existing = GetByParentID(ParentID, null);
                // A null result or zero TotalRecords leaves Exists false, so the row gets created.
                if (Existing != null && Existing.TotalRecords > 0)
                {
                    foreach (Full p in Existing)
                    {
                        if(p.PictureID == PictureID)
                        {
                            Exists = true;
                            break;
                        }
                    }
                }

                if (!Exists)
                {
                    Picture n = New(ParentID, ParentSystemClassID);
                    n.PictureID = PictureID;
                    // The result of saving the new row is returned directly, including any
                    // validation failures.
                    return Update(n);
                }
                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every picture under the parent as one unit; the loop stops at the first
            /// failed delete.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;
                    PagedResult<Full> Existing = GetByParentID(ParentID, null);
                    if (Existing != null)
                    {
                        foreach (Full p in Existing)
                        {
                            ValidationResultCollection sub_results =
                                Delete(p, true);
                            // Each delete's results are merged in, so the caller sees the messages
                            // from all attempts up to the failure.
                            results += sub_results;
                            if (!sub_results.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }

                    // Without Complete, disposing the scope rolls back the deletes that already
                    // ran, so a parent never loses only some of its pictures.
                    if (results.WasSuccessful)
                        trans.Complete();

                    return results;
                }
            }


            /// <summary>
            /// Saves the target first and the join only if that succeeded, inside one transaction
            /// that commits only when both saves pass.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {

                    results += Update(comp.Target);
                    if(results.WasSuccessful)
                    {
                        results += Update(comp.Join);
                    }

                    if (results.WasSuccessful)
                        trans.Complete();
                }                
                return results;
            }

            /// <summary>
            /// Limits the composite query to a single parent, then lets Apply run the modifier
            /// against the context before the context is disposed.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(
                          Guid ParentID,
                                  QueryModifier modifier) 
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Builds two searches from the same context and modifier, joins them on PictureID and
            /// projects every field, ParentTitle included, from the outer row into a Composite. The
            /// query stays deferred until the caller enumerates it.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(
                                DataContext ctx, QueryModifier modifier) 
            {
                IQueryable<Full> query = search_query(ctx, modifier);
                IQueryable<Full> sub_query = search_query(
                                            ctx
                                          , modifier 
                                          );
                Expression<Func<Full, Guid>> outerKey = obj => obj.PictureID;
                Expression<Func<Full, Guid>> innerKey = t => t.PictureID;
                Expression<Func<Full, Full, Composite>> expr =
                                          (obj, t) => new Composite()
                                      {
                                            PictureID = obj.PictureID
                                          , ParentID = obj.ParentID
                                          , ParentSystemClassID = obj.ParentSystemClassID
                                          , ImageData = obj.ImageData
                                          , Created = obj.Created
                                          , CreatedBy = obj.CreatedBy
                                          , Modified = obj.Modified
                                          , ModifiedBy = obj.ModifiedBy
                                          , ParentTitle = obj.ParentTitle
                                      };
                
                var result = query.Join(
                      sub_query
                    , outerKey
                    , innerKey
                    , expr
                );

                
                return result;              
            }

            /// <summary>
            /// Looks up one composite by both keys through column filters; if there is no match it
            /// returns null rather than throwing.
            /// </summary>
            public static Composite Get(Guid PictureID, Guid ParentID)
            {
                QueryModifier m = new QueryModifier();
                m.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
                m.AddColumnFilter(new ColumnFilter("PictureID", typeof(Guid).ToString(), PictureID.ToString()));

                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, m)
                        .Select(s=>s);
                    return query.Apply(ctx, m).FirstOrDefault();
                }
            }

            /// <summary>
            /// The join copy takes the target's PictureID, so both halves refer to the same
            /// picture, and only the join carries the parent values.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                Picture obj = New();
                Picture join = New(ParentID, ParentSystemClassID);
                join.PictureID = obj.PictureID;

                var Result = new Composite(obj, join);
                return Result;
            }

            /// <summary>
            /// When the Picture type has an ExpandsTrait, the dictionary it expands from the From
            /// string is applied onto the new composite; otherwise the plain composite is returned.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                Composite n = NewComposite(ParentID, ParentSystemClassID);
                ExpandsTrait start = TraitAttribute.CreateOn<ExpandsTrait, Picture>(n.Target);
                if(start != null)
                    n.ApplyDictionary(start.Expand(From));                
                return n;
            }

            /// <summary>
            /// Both Picture halves are copied from the same composite. If saving the target raises
            /// FoundSimilar, the join takes the ID of the existing similar row, and because the
            /// results are still successful the join is saved next.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {
                    Picture target = new Picture(); target.CopyProperties(obj);
                    Picture join = new Picture(); join.CopyProperties(obj);

                    ValidationResultCollection results = ValidationResultCollection.Success;
                    try
                    {
                        results += Update(target);
                    }
                    catch (FoundSimilar ex)
                    {
                        //Handle it
                        join.PictureID = ex.SimilarObject.GetValue<Guid>("PictureID");
                    }

                    // A failed target save skips the join save, and the transaction is left
                    // uncommitted.
                    if (results.WasSuccessful)
                        results += Update(join);

                    if (results.WasSuccessful)
                        trans.Complete();
                    return results;
                }
            }

            /// <summary>
            /// A missing upload is not an error and returns Success without writing anything;
            /// otherwise the file is validated and converted, then stored on the parent.
            /// </summary>
            public static ValidationResultCollection Reconcile(Guid ParentID, int ParentSystemClassID, HttpPostedFile UploadedFile)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                if (UploadedFile == null)
                    return results;
                return Reconcile(ParentID, ParentSystemClassID, ProcessUploadedFile(UploadedFile));
            }

            /// <summary>
            /// Confirmed works as three states: null returns an Information prompt asking for
            /// confirmation and deletes nothing, true deletes all of the parent's pictures, and
            /// false does nothing and returns Success.
            /// </summary>
            public static ValidationResultCollection RemovePicturesFor(Guid ParentID, bool? Confirmed)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                if (!Confirmed.HasValue)
                {                    
                    results.AddResult(
                        new ValidationResult()
                        {
                            ResultWarningLevel =  ValidationResult.ValidateResultWarningLevelEnum.Information,
                            Message = string.Format("Are you sure you want to remove this picture?")
                        });
                    return results;
                }
                else if(Confirmed == true)
                {
                    results += DeleteByParentID(ParentID);
                }
                return results;
            }

            /// <summary>
            /// Moves pictures from one parent to another only when the target has none. If the
            /// target already has pictures, the source's pictures are deleted instead, so the
            /// target keeps its own.
            /// </summary>
            public static ValidationResultCollection MergeIfNone(Guid FromParentID, Guid ToParentID)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                PagedResult<Full> pictures = GetByParentID(ToParentID, null);
                if (pictures != null && pictures.Count > 0)
                {
                    PagedResult<Full> from_pictures = GetByParentID(FromParentID, null);
                    // Each delete's results are merged in; unlike DeleteByParentID, there is no
                    // transaction here and the loop does not stop after a failure.
                    foreach (Full p in from_pictures)
                        results += Delete(p.PictureID, true);
                }
                else
                {
                    PagedResult<Full> from_pictures = GetByParentID(FromParentID, null);
                    if (from_pictures != null)
                    {
                        foreach (Full p in from_pictures)
                        {
                            // The existing rows are moved by rewriting their ParentID and saving
                            // each one; the picture IDs stay the same.
                            p.ParentID = ToParentID;
                            results += Update(p);
                        }
                    }
                }

                return results;
            }

            /// <summary>
            /// Keeps one picture per parent by overwriting the first existing picture's bytes, or
            /// by creating a new picture for the parent when there is none, then saving it.
            /// </summary>
            public static ValidationResultCollection Reconcile(Guid ParentID, int ParentSystemClassID, byte[] Bytes)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var curpic = GetByParentID(ParentID, null).PagedData;

                // When the parent has several pictures, only the first one in the returned page is
                // replaced; the others are left as they are.
                Full Pic = curpic == null ? null : curpic.FirstOrDefault();
                if (Pic == null)
                {
                    Pic = new Full(New());
                    Pic.ParentID = ParentID;
                    Pic.ParentSystemClassID = ParentSystemClassID;
                }

                Pic.ImageData = Bytes;                                
                results += Update(Pic);
                return results;
            }

            /// <summary>
            /// Rejects files whose extension is not in the accepted list by throwing, with a
            /// message naming the accepted types, and otherwise returns the resized JPEG bytes of
            /// the file.
            /// </summary>
            public static byte[] ProcessUploadedFile(HttpPostedFile UploadedFile)
            {
                if (UploadedFile == null)
                    return null;

                // A file name with no extension yields an empty string, which is not in the list
                // and so leads to the exception below.
                string extention = (Path.GetExtension(UploadedFile.FileName) ?? "").Replace(".", "").ToLower();

                if (!_acceptable_types.Contains(extention))
                    throw new System.Exception(string.Format("The file type .{0} is not allowed.  We can only accept: {1}", extention, string.Join(", ", _acceptable_types)));

                return Process(UploadedFile.InputStream);
            }

            /// <summary>
            /// Decodes the stream, computes the size bounded by _max_pixels, redraws the image at
            /// that size and encodes it as JPEG. Images already within bounds are still re-encoded
            /// as JPEG.
            /// </summary>
            private static byte[] Process(Stream InputStream)
            {
                Bitmap bmp = new Bitmap(InputStream);
                int h = bmp.Height;
                int w = bmp.Width;
                CalculateNewSize(bmp, _max_pixels, out h, out w);

                Bitmap newBmp = Resize(bmp, h, w);
                MemoryStream ms = new MemoryStream();
                newBmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();                
            }

            /// <summary>
            /// Note the argument order, height before width. The whole source image is scaled into
            /// a new bitmap of exactly that size, so a change in aspect ratio would distort it;
            /// SourceCopy overwrites the destination pixels rather than blending with them.
            /// </summary>
            public static Bitmap Resize(Bitmap image, int height, int width)
            {
                Bitmap resizedImage = new Bitmap(width, height);
                Rectangle destRect = new Rectangle(0, 0, width, height);
                using (Graphics g = Graphics.FromImage(resizedImage))
                {
                    g.CompositingMode = CompositingMode.SourceCopy;                    
                    g.CompositingQuality = CompositingQuality.HighQuality;                    
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.DrawImage(image, destRect);
                }

                return resizedImage;
            }

            /// <summary>
            /// Scales the longer side down to Max and keeps the aspect ratio; images whose longer
            /// side is at most Max come back with their own size.
            /// </summary>
            private static void CalculateNewSize(Bitmap image, int Max, out int height, out int width)
            {
                height = image.Height;
                width = image.Width;
                // Example: a 2048 wide by 1536 high image gives ratio 0.75, so the width branch
                // yields 1024 by 768.
                double ratio = ((double)height / (double)width);

                if (height == width && height > Max)
                {
                    height = width = Max;
                }
                else if (height > width && height > Max)
                {
                    // Example: 2000 wide by 3000 high gives ratio 1.5, so the width becomes
                    // (1/1.5)*1024 = 682.67, which Convert.ToInt32 rounds to 683, and the height
                    // becomes 1024.
                    width = Convert.ToInt32(((1 / ratio) * Max));
                    height = Max;
                }
                else if (width > height && width > Max)
                {
                    height = Convert.ToInt32((ratio * Max));
                    width = Max;
                }
            }

            /// <summary>
            /// Returns the same Bitmap instance when no shrinking is needed, so callers may get
            /// back either their input or a new image.
            /// </summary>
            public static Bitmap ResizeIfBiggerThan(Bitmap image, int Max)
            {
                int h;
                int w;
                CalculateNewSize(image, Max, out h, out w);

                if(h != image.Height || w != image.Width)
                {
                    return Resize(image, h, w);
                }
                return image;
            }

            /// <summary>
            /// Uses the oldest picture of the parent by Created, decodes its bytes and caps the
            /// longer side at MaxSize; it returns null when the parent has no picture or that
            /// picture has no data.
            /// </summary>
            public static Bitmap GetPictureForAsBitmap(Guid ParentID, int MaxSize)
            {
                var existing = GetByParentID(ParentID, null).PagedData;

                if (existing != null && existing.Count > 0)
                {
                    Full pic = existing.OrderBy(x => x.Created).FirstOrDefault();
                    if (pic.ImageData != null)
                    {
                        MemoryStream ms = new MemoryStream(pic.ImageData.ToArray());
                        Bitmap bmp = new Bitmap(ms);

                        return ResizeIfBiggerThan(bmp, MaxSize);
                    }
                }

                return null;
            }

            /// <summary>
            /// Returns the oldest picture's bytes as Base64 text, or null when there is no picture
            /// or it has no data.
            /// </summary>
            public static string GetURIData(Guid ParentID)
            {
                var existing = GetByParentID(ParentID, null).PagedData;

                if (existing != null && existing.Count > 0)
                {
                    Full pic = existing.OrderBy(x => x.Created).FirstOrDefault();
                    if (pic.ImageData != null)
                    {
                        return Convert.ToBase64String(pic.ImageData.ToArray());
                    }
                }

                return null;
            }

            /// <summary>
            /// Wraps the Base64 text in a data URI labelled as JPEG, which matches what Process
            /// produces; a parent without a picture yields an empty string rather than null.
            /// </summary>
            public static string GetFullURIDataSrc(Guid ParentID)
            {
                string uriData = GetURIData(ParentID);
                if (string.IsNullOrEmpty(uriData))
                    return "";

                return string.Format("data:image/jpg;base64,{0}", uriData);
            }

            /// <summary>
            /// Imports every entry of an uploaded zip. Each entry's bytes are processed as an
            /// image, and its file name without extension is used as the owner's key. The returned
            /// message counts successful imports and lists each problem, and entry failures never
            /// stop the loop.
            /// </summary>
            public static ValidationResultCollection Import(HttpPostedFile ZipFile, string ExternalDBName)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                int Imported = 0;
                List<string> Errors = new List<string>();
                var files = ZipHelper.Unzip(ZipFile);
                foreach (ZipArchiveEntry f in files)
                {
                    try
                    {                        
                        // Entries go through Process directly, so the extension check of
                        // ProcessUploadedFile does not apply here; an entry that cannot be decoded
                        // throws into the catch below.
                        var bytes = Process(f.Open());

                        // A path such as "photos/abc.png" gives "abc", which is parsed as a GUID
                        // or used as an external ID.
                        string FileIDString = Path.GetFileNameWithoutExtension(f.FullName);

                        // With no external database name the key must parse as a GUID, otherwise
                        // the constructor throws and the entry is reported as invalid; a Person
                        // match is checked before a Lead match.
                        if (string.IsNullOrEmpty(ExternalDBName))
                        {
                            Guid FileID = new Guid(FileIDString);
                            //try person
                            var person = Person.App.Get(FileID);                            
                            if (person != null)
                            {
                                var tmpres = Picture.App.Reconcile(FileID, new Person().GetSystemClassId(), bytes);
                                // Only successful saves are counted; a failed Reconcile adds no
                                // error text.
                                if (tmpres.WasSuccessful) ++Imported;                                
                            }
                            else
                            {
                                //try lead
                                var lead = Lead.App.Get(FileID);
                                if (lead != null)
                                {
                                    var tmpres = Picture.App.Reconcile(FileID, new Lead().GetSystemClassId(), bytes);
                                    if (tmpres.WasSuccessful) ++Imported;
                                }
                                else
                                {
                                    Errors.Add(string.Format("The ID {0} is valid, but did not match a known Person or Lead.", f.FullName));
                                }
                            }
                        }
                        else
                        {
                            // With an external database name the key is looked up as an external
                            // ID, first among persons and then among leads, and more than one
                            // match is reported as an error rather than guessed at.
                            List<Person.Full> p = Person.App.GetByExternalDBID(FileIDString, ExternalDBName);
                            if (p != null && p.Count > 1) Errors.Add(string.Format("Multiple records found matching External ID: {0} External DB: {1}", FileIDString, ExternalDBName));
                            else
                            {
                                Person.Full person = p.FirstOrDefault();

                                if (person != null)
                                {
                                    var tmpres = Picture.App.Reconcile(person.PersonID, new Person().GetSystemClassId(), bytes);
                                    if (tmpres.WasSuccessful) ++Imported;
                                }
                                else
                                {
                                    //try lead
                                    var l = Lead.App.GetByExternalDBID(FileIDString, ExternalDBName);
                                    if (l != null && l.Count > 1) Errors.Add(string.Format("Multiple records found matching External ID: {0} External DB: {1}", FileIDString, ExternalDBName));
                                    else
                                    {
                                        Lead.Full lead = l.FirstOrDefault();
                                        if (lead != null)
                                        {
                                            var tmpres = Picture.App.Reconcile(lead.LeadID, new Lead().GetSystemClassId(), bytes);
                                            if (tmpres.WasSuccessful) ++Imported;
                                        }
                                        else
                                        {
                                            Errors.Add(string.Format("The File {0} has no matching external id for the external database specified ({1}).", f.FullName, ExternalDBName));
                                        }    
                                    }
                                }
                            }
                        }

                    }
                    catch
                    {
                        // Every exception from the decoding, matching or saving of this entry lands
                        // here and is reported as an invalid ID.
                        Errors.Add(string.Format("Invalid ID: {0}", f.FullName));
                    }
                    
                }

                // The error texts contain file names, so each is HTML-encoded before being joined
                // with line breaks into the message.
                results.Message = string.Format("{0} pictures were imported", Imported);
                if(Errors.Count > 0)
                {
                    results.Message += string.Format("<br/>Some errors occurred:{0}", string.Join(",<br/> ", Errors.Select(e => HttpUtility.HtmlEncode(e))));
                }
                return results;
            }
        }

        /// <summary>
        /// Class for Filtering in the System.
        /// </summary>
        public class SystemFilters
        {

            #region Constructors

            /// <summary>
            ///     Constructs an instance of the SystemFilters class. 
            /// </summary>
            public SystemFilters()
            {
            }

            #endregion // Constructors
        }

        /// <summary>
        ///     Composite class of Picture and tw_Picture.
        /// </summary>
        [XmlType("PictureComposite", Namespace = "https://www.jalmevo.com/schemas/PictureComposite")]
        public class Composite : Full
            , IComposite<Picture, Picture>
        {
            #region Constructors

            /// <summary>
            ///     Constructs an instance of the Composite class. 
            /// </summary>
            public Composite()
                : base()
            {
            }

            /// <summary>
            ///     Constructs an instance of the Composite class. 
            /// </summary>
            public Composite(tw_Picture obj, tw_Picture join)
            {
                // Both rows are handed to ApplicationCommon.Apply to fill this instance's own
                // fields, and they are then kept, wrapped as Picture, as Target and Join.
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = new Picture(obj);
                Join = new Picture(join);
            }

            /// <summary>
            ///     Constructs an instance of the Composite class. 
            /// </summary>
            public Composite(Picture obj, Picture join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = obj;
                Join = join;
            }

            #endregion // Constructors


            /// <summary>
            /// The picture record itself, saved first by Update(Composite).
            /// </summary>
            public Picture Target
            {
                get;
                set;
            }

            /// <summary>
            /// The copy that carries the parent link, saved after the target.
            /// </summary>
            public Picture Join
            {
                get;
                set;
            }
        }

        /// <summary>
        ///     Class for full instances of Picture.
        /// </summary>
        [XmlType("PictureFull", Namespace = "https://www.jalmevo.com/schemas/PictureFull")]
        public class Full
            : Picture
            , IExtend<Picture, Full>
        {
          

            #region Constructors

            /// <summary>
            ///     Constructs an instance of the Full class. 
            /// </summary>
            public Full()
                : base()
            {
            }

            /// <summary>
            ///     Constructs an instance of the Full class. 
            /// </summary>
            public Full( object obj )
            {
                // Fills this instance from an arbitrary source object through
                // ApplicationCommon.Apply; Reconcile uses it to turn a freshly created Picture
                // into a Full.
                ApplicationCommon.Apply(this, obj);

            }

            /// <summary>
            ///     Constructs an instance of the Full class. 
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion // Constructors

            /// <summary>
            /// Display title of the parent record; it exists only on Full, is filled by the search
            /// query and is copied into composites.
            /// </summary>
            [DataField()]
            [NiceName("Parent")]
            public string ParentTitle
            {
                get;
                set;
            }
        }


        public class PicturePickList
            : PickList
        {
            /// <summary>
            /// Searches pictures sorted by PictureID, narrowed to one PictureID when the key is a
            /// ParameterDictionary containing a non-null value for it, and uses the ID text as both
            /// the label and the value of each item.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                QueryModifier mod = QueryModifier.EnsureDefaultSorting(null, "PictureID");

                PagedResult<Picture.Full> ds = null;
                bool do_search = true;
                ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();

                if (pd != null && pd.ContainsKey("PictureID"))
                {
                    object v = pd["PictureID"];
                    if (v != null)
                        mod.AddSearch("PictureID", v.ToString());
                }

                if (do_search)
                    ds = Picture.App.Search(mod);

                // An empty or missing result yields one "None to display" item with a null value
                // rather than an empty list.
                if (ds == null || ds.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", null)
                    };
                }
                else
                {
                    foreach (var d in ds)
                        items.Add(new PickListItem(Convert.ToString(d.PictureID), Convert.ToString(d.PictureID)));
                }
                
                return items;
            }

            /// <summary>
            /// The setter ignores assignments, so this always reports Picture.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Picture);
                }

                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    // The view type offered for finding pictures from this list.
                    return typeof(PictureView);
                }
            }
        }
    }
}
