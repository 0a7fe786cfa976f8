/*
 * Stores files attached to a parent record (FeatureContentFile) and links between two features
 * (FeatureLink), both in the database reached through Feature's connection string. Uploads go
 * through FeatureContentFile.App.SaveWithUpload. It writes the posted file to disk under a name
 * made from the record key, makes a thumbnail for images, puts the web location, thumbnail path
 * and a default title into the change set, and then saves the row. Deleting a content file runs
 * its CascadingDelete, whose OnDelete removes the file and thumbnail from disk. Each type also has
 * a Full shape with joined titles and a picklist for selection screens.
 */
using System;	
using System.IO;	
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	[OrderedTrait("ParentID")]
	[HasDefaultTraitAttribute("ParentID")]
	[MultipointUpdates("Galsanex.OtherFeaturesServer")]
	[FeatureContentFile.CascadingDelete]
	public class FeatureContentFile : GalsanexPlatformObject<FeatureContentFile, tw_FeatureContentFile>
	{
		#region Constructors

		public FeatureContentFile()
		{
		}

		public FeatureContentFile(tw_FeatureContentFile obj) : base(obj)
		{
		}

		#endregion

		#region Object Properties

		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Feature Content File")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid FeatureContentFileID { get; set; }
	
		/// <summary>
		/// Groups files under the record they belong to; GetByParent filters on it and NewForParent
		/// sets it.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ParentID { get; set; }
	
		/// <summary>
		/// Holds the web location built by SaveWithUpload. RemoveFilesFor turns its slashes into
		/// backslashes and joins it to the upload folder to find the file on disk.
		/// </summary>
		[IsRequired]
		[NiceName("Location")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(1000)]
		[NewValue("")]
		public String Location { get; set; }
	
		/// <summary>
		/// Either a thumbnail path relative to the upload folder for uploaded images, an icon from
		/// IconUrls for entries with no upload, or empty.
		/// </summary>
		[NiceName("Thumb Location")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public String ThumbLocation { get; set; }
	
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public String Title { get; set; }
	
		/// <summary>
		/// GetByParent passes this column as the default sort, so a parent's files come back in
		/// Order sequence.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public Int32 Order { get; set; }
	
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public Boolean Default { get; set; }
	
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Created { get; set; }
	
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }
	
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public DateTime Modified { get; set; }
	
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
	
		#endregion Object Properties

		#region Common
		/// <summary>
		/// Returns the database connection string for this object.
		/// </summary>
		public override String GetConnectionString()
		{
			// Content files live with the feature data, so they use the connection string that
			// Feature.App supplies, not the inherited one.
			return Feature.App.GetFeaturesConnectionString();
		}
		
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(this.GetConnectionString())
			{
				CommandTimeout = 36000
			};
		}

		protected static PlatformDataContext NewDataContext
		{
			// A throwaway instance only reaches the instance method; the caller owns and disposes
			// the context.
			get { return new FeatureContentFile().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Any call throws, so no code path may need a class id for this type.
			throw new Exception("The type FeatureContentFile does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "FeatureContentFile"; }
		}
		#endregion	

		#region Code

		public class App : GalsanexCrudApplicationLogic<FeatureContentFile, tw_FeatureContentFile, Full, Guid, App>
		{
			/// <summary>
			/// AppSettings keys read by the three location properties below.
			/// </summary>
			private const string _UPLOAD_FEATURE_FILE_LOCATION_KEY = "Galsanex.Features.UploadFeatureFileLocation";
			private const string _PUBLIC_FEATURE_FILE_LOCATION_KEY = "Galsanex.Features.PublicFeatureFileLocation";
			private const string _FEATURE_FILE_WEBSITE_PATH = "Galsanex.Features.FeatureFileWebSitePath";
		   
			private static readonly string[] _IMAGE_EXTENSIONS = new string[] { ".jpg",".jpeg",".png",".gif" };
			private static readonly string[] _VIDEO_EXTENSIONS = new string[] { ".mov",".mpg",".mp4",".avi" };
			/// <summary>
			/// Entries carry the leading dot that Path.GetExtension returns, so ".aspx" matches an
			/// upload named Report.ASPX after lowering.
			/// </summary>
			private static readonly string[] _BLOCKED_EXTENSIONS = new string[] { ".aspx",".asp",".ashx",".asmx",".ascx",".asax",".axd",".cshtml",".vbhtml",".svc",".config",".php",".jsp",".cgi",".pl",".py",".exe",".dll",".bat",".cmd",".ps1",".vbs",".js",".shtml",".htaccess" };

			/// <summary>
			/// This is the location in the AppSettings configuration file that needs to be set. 
			/// It needs to be something like  "Galsanex.Features.UploadFeatureFileLocation": "D:\Help.Files"
			/// </summary>
			public static string UploadFeatureFileLocation
			{
				get
				{
					// A missing or empty key throws here, before any file is written.
					var path = System.Configuration.ConfigurationManager.AppSettings[_UPLOAD_FEATURE_FILE_LOCATION_KEY];
					if (String.IsNullOrEmpty(path))
						throw new Exception(String.Format("The key {0} is not set in AppSettings.  It needs to be a full path to where feature files are uploaded... c:\\Some\\where", _UPLOAD_FEATURE_FILE_LOCATION_KEY));
					return path;
				}
			}

			public static string PublicFeatureFileLocation
			{
				get
				{
					// Read the same way as the upload location: an empty setting throws.
					var path = System.Configuration.ConfigurationManager.AppSettings[_PUBLIC_FEATURE_FILE_LOCATION_KEY];
					if (String.IsNullOrEmpty(path))
						throw new Exception(String.Format("The key {0} is not set in AppSettings.  It needs to be something like /HelpSite/Files", _PUBLIC_FEATURE_FILE_LOCATION_KEY));
					return path;
				}
			}

			public static string FeatureFileWebSitePath
			{
				get
				{
					// Used both as the folder path under the upload location and as the prefix of
					// the saved Location.
					var path = System.Configuration.ConfigurationManager.AppSettings[_FEATURE_FILE_WEBSITE_PATH];
					if (String.IsNullOrEmpty(path))
						throw new Exception(String.Format("The key {0} is not set in AppSettings.  It needs to be something like http://thewebsite.where.help.files.live.com/", _FEATURE_FILE_WEBSITE_PATH));
					return path;
				}
			}

			/// <summary>
			/// In this method File is the posted upload, not System.IO.File. Files with content are
			/// written to disk and their paths put into Changes; without content, only missing
			/// title and icon values are filled. Either way the row is saved through the base
			/// Update.
			/// </summary>
			public static ValidationResultCollection SaveWithUpload(Guid PrimaryKeyID, ParameterDictionary Changes, System.Web.HttpPostedFile File)
			{
				//Build the string postions then upload as needed.
				if (File.ContentLength > 0)
				{
					// The property throws on an empty setting, so this guard and the one for the
					// upload location do not change the outcome.
					var site = FeatureFileWebSitePath;
					if (String.IsNullOrEmpty(site)) //will need to check the web.config file.
						throw new Exception("Please set the web site path for feature files in appSettings.  The key is Galsanex.Features.FeatureFileWebSitePath");

					string fileName = File.FileName;  //since both windows and linux path characters are acceptable in file names, we need to get rid of them.
					string extension = Path.GetExtension(fileName) ?? "";
					// The extension is trimmed, trailing dots are removed and it is lowered before
					// the check, so ".ASPX" and ".aspx." are both refused with an exception and
					// nothing is saved.
					if (_BLOCKED_EXTENSIONS.Contains(extension.Trim().TrimEnd('.').ToLowerInvariant()))
						throw new Exception(String.Format("Files of type {0} cannot be uploaded.", extension));
					// The stored name is the record key plus the original extension, so the
					// client's file name never reaches the disk path and each record has one file
					// name per extension.
					fileName = String.Format("{0}{1}", PrimaryKeyID.ToString(), extension);

					var uploadLocation = UploadFeatureFileLocation;  //will need to check the web.config file.
					if (String.IsNullOrEmpty(uploadLocation))
						throw new Exception("Please set an upload location in appSettings.  The key is Galsanex.Features.UploadFeatureFileLocation");
					//the folder under the upload location is the path part of the web site path, so a full URL does not become part of the disk path.
					Uri siteUri;
					// An absolute site value contributes only its path part, so a site whose path
					// is /Files/ gives the folder Files\ under the upload location. A value that
					// is not an absolute URI is used as it stands.
					var sitePath = Uri.TryCreate(site, UriKind.Absolute, out siteUri) ? siteUri.AbsolutePath : site;
					// Leading slashes are removed first so that Path.Combine does not treat the
					// site path as rooted and drop the upload location.
					var siteLocation = Path.Combine(uploadLocation, sitePath.TrimStart('/', '\\').Replace("/", "\\"));

					//This is the path on the web 
					string uploadedLocation = Path.Combine(site, fileName).Replace(@"\", "/");   

					//if the folder doesn't exist, make it exist...
					if (!Directory.Exists(siteLocation))
						Directory.CreateDirectory(siteLocation);					

					//this is the path on the host for the website, you don't want to give that out to the web.
					siteLocation = Path.Combine(siteLocation, fileName);
					// The upload is written only after the folder is created; CreateDirectory also
					// makes any missing parent folders.
					File.SaveAs(siteLocation);

					var thumbLocation = "";
					// Lowered here so that ".JPG" still matches the image list and gets a
					// thumbnail.
					extension = extension.ToLower();
					if (_IMAGE_EXTENSIONS.Contains(extension))
					{
						// A null result from the thumbnail helper becomes an empty thumbnail.
						thumbLocation = Galsanex.Common.Lib.Helpers.ImageHelper.CreateThumb(siteLocation, 64, 64, "_THUMB") ?? "";
						// Removes the upload folder from the thumbnail path and turns backslashes
						// into slashes, leaving a web-style path relative to that folder.
						thumbLocation = thumbLocation.Replace(uploadLocation, "").Replace(@"\", @"/");
					}

					// These values replace any Location or ThumbLocation the caller put in
					// Changes.
					Changes["Location"] = uploadedLocation;
					Changes["ThumbLocation"] = thumbLocation;

					var title = Changes.GetValueOr<String>("Title", "");
					if (String.IsNullOrEmpty(title))
					{
						// The default title is the client file name without its extension, with
						// underscores as spaces: my_file.png becomes "my file".
						var t = Path.GetFileNameWithoutExtension(File.FileName) ?? "";
						t = t.Replace("_", " ");  //the user can change this later, but this will
						//help with loading the shelf.
						Changes["Title"] = t;
					}
				}
				else
				{
					//there wasn't an upload, so maybe we need to clear the title,
					//IF the type (or location) is changed.
					//That way the default image is kept...
					var title = Changes.GetValueOr<String>("Title", null);
					// Without an upload, a missing title with a given location is filled from that
					// location, and an icon is chosen by extension: "manual.pdf" looks up ".pdf".
					var location = Changes.GetValueOr<String>("Location", null);
					if(String.IsNullOrEmpty(title) && !String.IsNullOrEmpty(location))
					{
						var extension = (Path.GetExtension(location) ?? "").ToLower();
						var thumb = IconUrls.GetLargeThumb(extension);
						Changes["Title"] = location;
						Changes["ThumbLocation"] = thumb;
					}
				}

				// Calls the base Update by its full type name, so the row is saved with the
				// changes built above.
				return GalsanexCrudApplicationLogic<FeatureContentFile, tw_FeatureContentFile, Full, Guid, App>.Update(PrimaryKeyID, Changes);
			}

			public static ValidationResultCollection RemoveFilesFor(FeatureContentFile file)
			{
				// Always returns success: missing files are skipped and delete errors are only
				// logged, so a delete never fails here.
				ValidationResultCollection results = ValidationResultCollection.Success;

				//File is deleted, so remove the images too.
				if (file == null)
				{
					return results;
				}

				// Both stored paths use web slashes; they are flipped to backslashes before being
				// joined to the upload folder.
				var location = (file.Location ?? "").Replace("/", @"\");
				var thumbLocation = (file.ThumbLocation ?? "").Replace("/", @"\");
				var webLocation = UploadFeatureFileLocation;
				location = Path.Combine(webLocation, location);
				thumbLocation = Path.Combine(webLocation, thumbLocation);
				try
				{
					// Files.Exists here is System.IO.File, since this method has no parameter
					// named File.
					if (File.Exists(location))
						File.Delete(location);
					if (File.Exists(thumbLocation))
						File.Delete(thumbLocation);
				}
				catch (Exception e)
				{
					//I don't like to kill the save here for deleting.
					SystemLog.App.LogException(e);
				}
				return results;
			}

			public static PagedResult<FeatureContentFile.Full> GetByParent(Guid ParentID, QueryModifier modifier = null)
			{
				// Order is given as the default sort, and the ParentID filter is then added to the
				// modifier that comes back.
				modifier = QueryModifier.EnsureDefaultSorting(modifier, "Order");
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return FeatureContentFile.App.Search(modifier);
			}


			/// <summary>
			/// Exactly like a normal FeatureContentFile.New, except that the ParentID is assigned for you.
			/// </summary>
			public static FeatureContentFile NewForParent(Guid ParentID)
			{
				// ParentID is checked before any object is created.
				ValidateParameter.EnsureGuidIsNotEmpty<FeatureContentFile>(ParentID, "ParentID", "NewForParent", true);
				FeatureContentFile newObject = FeatureContentFile.App.New(new ParameterDictionary("ParentID", ParentID));
				// Set again directly so that the returned object carries the parent whatever New
				// did with the dictionary.
				newObject.ParentID = ParentID;
				return newObject;
			}

		}
		#endregion

		public class SystemFilters
		{
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// dependencies stays empty here, so no confirmation is added, the transaction
			/// completes and the delete goes ahead.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				var obj = to_delete as Galsanex.Platform.Application.FeatureContentFile;
				if (obj == null)
				{
					return results;
				}

				// The read-committed scope commits only when Complete runs, which requires a
				// successful result.
				using (var trans = TransactionHelper.NewReadCommitted())
				{
					//example
					string dependencies = "";
					if (string.IsNullOrEmpty(dependencies) == false)
						if (results.WasSuccessful)
							results.AddResult(new ValidationResult
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.MustConfirmToSuperceed,
								Message = "Are you sure you want to delete this record?<br/><br/>" + dependencies
							});
					if (results.WasSuccessful)
						trans.Complete();
					return results;
				}
			}

			public override ValidationResultCollection OnDelete(DataContext ctx, object to_delete)
			{
				var file = to_delete as FeatureContentFile;
				// The row is passed as FeatureContentFile; a null from the cast reaches
				// RemoveFilesFor, which returns success.
				return FeatureContentFile.App.RemoveFilesFor(file);
			}

		}

		#region Io Classes...

		/// <summary>
		/// Fixes the XML element type name and namespace used when this shape is serialized.
		/// </summary>
		[XmlType("FeatureContentFileFull", Namespace = "https://www.featureschemas.example/schemas/FeatureContentFileFull")]
		public class Full : FeatureContentFile, IExtend<FeatureContentFile, Full>
		{
			#region Constructors
			public Full()
			{
			}
			
			public Full(object obj)
			{
				//this uses the galsanex web object reflection to automatically fill in the members.
				ApplicationCommon.Apply(this, obj);
			}

			public Full(Object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			#endregion

			/// <summary>
			/// Filled by the data layer as a data field; it is shown with the label "Parent".
			/// </summary>
			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }
		
			/// <summary>
			/// Not a data field; callers set it, and nothing here reads it.
			/// </summary>
			public string Src { get; set; }

		}

		#endregion

		#region Picklist

		public class FeatureContentFilePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var toReturn = new List<PickListItem>();

				//Use sortable name by default.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "Location");

				PagedResult<Full> results = null;

				//Not much to assist with, but...
				bool good_to_go = true;
				// Any key that is not a ParameterDictionary is treated as an empty one, so the
				// list is unfiltered.
				var where_args = key as ParameterDictionary ?? new ParameterDictionary();

				if (where_args != null && where_args.ContainsKey("FeatureContentFileID"))
				{
					var val = where_args["FeatureContentFileID"];
					// A FeatureContentFileID entry narrows the list through a search; a null value
					// is ignored.
					if (val != null) modifier.AddSearch("FeatureContentFileID", val.ToString());
				}

				//do we have access to create this type of record?
				if (good_to_go)
					results = FeatureContentFile.App.Search(modifier);
				// An empty result still gives one item, "None to display", whose value is null.
				if (results == null || results.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}

				foreach (Full obj in results)
					toReturn.Add(new PickListItem(Convert.ToString(obj.Location), Convert.ToString(obj.FeatureContentFileID)));
				return toReturn;
			}

			public override Type OperatingOnType
			{
				get { return typeof(FeatureContentFile); }
				set { }
			}

			public override Type FinderType
			{
				get { return typeof(Views.FeatureContentFileView); }
			}
		}

		#endregion

	}



	/// <summary>
	/// Registers the nested CascadingDelete. It has only the before-delete check, so deleting a
	/// link touches no files.
	/// </summary>
	[MultipointUpdates("Galsanex.OtherFeaturesServer")]
	[FeatureLink.CascadingDelete]
	public class FeatureLink : GalsanexPlatformObject<FeatureLink, tw_FeatureLink>
	{
		#region Constructors

		public FeatureLink()
		{
		}

		public FeatureLink(tw_FeatureLink obj) : base(obj)
		{
		}

		#endregion

		#region Object Properties

		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Feature Link")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid FeatureLinkID { get; set; }
	
		/// <summary>
		/// FeatureID and LinkedFeatureID both point at Feature rows; their titles arrive in Full as
		/// FeatureTitle and LinkedFeatureTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(Galsanex.Platform.Application.Feature), "Title", "FeatureTitle", "Feature")]
		[IsRequired]
		[NiceName("Feature")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid FeatureID { get; set; }
	
		[PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(Galsanex.Platform.Application.Feature), "Title", "LinkedFeatureTitle", "Linked Feature")]
		[IsRequired]
		[NiceName("Linked Feature")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid LinkedFeatureID { get; set; }
	
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Created { get; set; }
	
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }
	
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Modified { get; set; }
	
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		#endregion Object Properties

		#region Common
		/// <summary>
		/// Returns the database connection string for this object.
		/// </summary>
		public override String GetConnectionString()
		{
			// Links are stored with the feature data, so they use Feature.App's connection string.
			return Feature.App.GetFeaturesConnectionString();
		}
		
		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds: 36000 allows 10 hours per command.
			return new PlatformDataContext(this.GetConnectionString())
			{
				CommandTimeout = 36000
			};
		}

		protected static PlatformDataContext NewDataContext
		{
			// A throwaway instance only reaches the instance method; the caller disposes the
			// context.
			get { return new FeatureLink().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Any call throws, so no code path may need a class id for links.
			throw new Exception("The type FeatureLink does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "FeatureLink"; }
		}
		#endregion	

		#region Code

		public class App : GalsanexCrudApplicationLogic<FeatureLink, tw_FeatureLink, Full, Guid, App>
		{
			public static PagedResult<Full> GetByFeatureID(Guid FeatureID, QueryModifier modifier = null)
			{
				// A null modifier is replaced; a caller's modifier gets the FeatureID filter added
				// to it and keeps it.
				modifier = modifier ?? new QueryModifier();

				modifier.AddColumnFilter(new ColumnFilter("FeatureID", "System.Guid", FeatureID.ToString()));
				return FeatureLink.App.Search(modifier);
			}

			public static FeatureLink NewWithFeatureID(Guid FeatureID)
			{
				// Only FeatureID is preset; LinkedFeatureID, which is required, must be set before
				// saving.
				var obj = App.New(new ParameterDictionary().AddTo("FeatureID", FeatureID));
				return obj;
			}

			public static PagedResult<Full> GetByLinkedFeatureID(Guid LinkedFeatureID, QueryModifier modifier = null)
			{
				// Finds the links that point at a feature, the reverse direction of
				// GetByFeatureID; the filter is added to the caller's modifier.
				modifier = modifier ?? new QueryModifier();

				modifier.AddColumnFilter(new ColumnFilter("LinkedFeatureID", "System.Guid", LinkedFeatureID.ToString()));
				return FeatureLink.App.Search(modifier);
			}

			public static FeatureLink NewWithLinkedFeatureID(Guid LinkedFeatureID)
			{
				// Only LinkedFeatureID is preset; FeatureID must still be set before saving.
				var obj = App.New(new ParameterDictionary().AddTo("LinkedFeatureID", LinkedFeatureID));
				return obj;
			}
		}
		#endregion

		public class SystemFilters
		{
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
			{
				// Same check as for content files: with dependencies empty, the result stays
				// successful and the transaction completes.
				ValidationResultCollection results = ValidationResultCollection.Success;
				var obj = to_delete as Galsanex.Platform.Application.FeatureLink;
				if (obj == null)
				{
					return results;
				}

				// The read-committed scope commits only when Complete runs on a successful result.
				using (var trans = TransactionHelper.NewReadCommitted())
				{
					//example
					string dependencies = "";
					if (string.IsNullOrEmpty(dependencies) == false)
						if (results.WasSuccessful)
							results.AddResult(new ValidationResult
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.MustConfirmToSuperceed,
								Message = "Are you sure you want to delete this record?<br/><br/>" + dependencies
							});
					if (results.WasSuccessful)
						trans.Complete();
					return results;
				}
			}
		}

		#region Io Classes...

		[XmlType("FeatureLinkFull", Namespace = "https://www.featureschemas.example/schemas/FeatureLinkFull")]
		public class Full : FeatureLink, IExtend<FeatureLink, Full>
		{
			#region Constructors
			public Full()
			{
			}
			
			public Full(object obj)
			{
				//this uses the galsanex web object reflection to automatically fill in the members.
				ApplicationCommon.Apply(this, obj);
			}

			public Full(Object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			#endregion

			/// <summary>
			/// Filled through the "FeatureTitle" name given in the ForeignKey attribute on
			/// FeatureID.
			/// </summary>
			[DataField]
			[NiceName("Feature")]
			public String FeatureTitle { get; set; }
		
			/// <summary>
			/// Filled through the "LinkedFeatureTitle" name given in the ForeignKey attribute on
			/// LinkedFeatureID.
			/// </summary>
			[DataField]
			[NiceName("Linked Feature")]
			public String LinkedFeatureTitle { get; set; }

		}

		#endregion

		#region Picklist

		public class FeatureLinkPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				//Use sortable name by default.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "FeatureLinkID");

				PagedResult<Full> results = null;

				//Not much to assist with, but...
				bool good_to_go = true;
				var where_args = key as ParameterDictionary ?? new ParameterDictionary();

				// A FeatureLinkID entry narrows the list through a search; a null value or a
				// non-dictionary key leaves it unfiltered.
				if (where_args != null && where_args.ContainsKey("FeatureLinkID"))
				{
					var val = where_args["FeatureLinkID"];
					if (val != null) modifier.AddSearch("FeatureLinkID", val.ToString());
				}

				//do we have access to create this type of record?
				if (good_to_go)
					results = FeatureLink.App.Search(modifier);
				// No matches give the single item "None to display", whose value is null.
				if (results == null || results.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}

				var toReturn = new List<PickListItem>();
				foreach (FeatureLink obj in results)
					toReturn.Add(new PickListItem(Convert.ToString(obj.FeatureLinkID), Convert.ToString(obj.FeatureLinkID)));
				return toReturn;
			}

			public override Type OperatingOnType
			{
				get { return typeof(FeatureLink); }
				set { }
			}

			public override Type FinderType
			{
				get { return typeof(Views.FeatureLinkView); }
			}
		}

		#endregion

	}
	
}
