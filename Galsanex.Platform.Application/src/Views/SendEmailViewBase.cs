/*
 * Builds and sends personalised bulk email for the rows of a datasource whose type a subclass
 * supplies, together with the form, previews, reactions and actions around it. The Main state
 * reads the selected record IDs from the request and runs the datasource with them.
 * GetEmailAddresses then turns each row into an EmailTarget or a miss entry and collects the
 * marker names for the editors. The client posts those Targets back to PreviewAllEmail or DoSend.
 * Both rebuild each EmailTarget, fetch its row through GetDataWithParentIntact (which wraps the
 * overridable GetData), and render or send the body with templates, signature and attachments.
 * Subclasses supply every property name and callback through the abstract members.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System.Text;
using Galsanex.Common.Lib.Helpers;
using System.Web;

using Fast = Galsanex.Common.Admin.Views.Fast;


namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// Tdatasource is instantiated with Activator.CreateInstance(Type), so it needs a public
	/// parameterless constructor, or GetDatasource throws. Every other member reads recipient data
	/// only through its Run method and reflection on the rows it returns.
	/// </summary>
	public abstract class SendEmailViewBase<Tdatasource> : ViewConfiguration
		where Tdatasource : class, IGalsanexDatasourceRun<Tdatasource> {
		#region Properties
		/// <summary>
		/// These three strings serve both as the values and as the labels of the FileChoice radio
		/// group, and the attachment fieldsets compare FileChoice against them to decide what to
		/// show. Changing one therefore changes both the label and the matching rule. Main starts
		/// the form on UPLOAD_NEW.
		/// </summary>
		public const string UPLOAD_NEW = "Upload a new file";
		public const string EXISTING_FILES = "Existing files";
		public const string ATTACHMENTS = "Send file(s) as attachment";

		public abstract string FormTitle { get; }
		/// <summary>
		/// Names the property read from each selected record, through GetListOnPropertyName, to
		/// build the Guid list handed to the datasource's Run call.
		/// </summary>
		public abstract string PropertyNameToGetSelectionIDsOn { get; }
		/// <summary>
		/// Property on a datasource row that holds the address. If the row type lacks it,
		/// GetEmailAddresses throws on the first row. A non-string value is read as null and
		/// counted as a miss.
		/// </summary>
		public abstract string PropertyNameToGetEmailAddressFrom { get; }
		/// <summary>
		/// Property holding each row's target Guid. GetEmailAddresses stores it as
		/// EmailTarget.TargetID, and GetData matches it against TargetID, so both sides must use
		/// the same key.
		/// </summary>
		public abstract string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses { get; }
		/// <summary>
		/// Produces the display name for a row. It is called for every row, hits and misses alike,
		/// and its result is also the text listed for a miss.
		/// </summary>
		public abstract Func<Tdatasource, string> BuildEmailAddressTitleFunction { get; }
		/// <summary>
		/// Called only after a successful SendNow. It receives one EmailResult per target, and the
		/// collection it returns is added to the send result.
		/// </summary>
		public abstract ValidationResultCollection OnSendNowSuccess(List<EmailResult> Results);
		public abstract string ParentIDPropertyName { get; }
		public abstract int ParentSystemClassID { get; }
		/// <summary>
		/// Type whose public properties carry DatetimeDisplay or IsMoney attributes.
		/// GetDataWithParentIntact formats row values whose keys match those property names. When
		/// null, no formatting happens.
		/// </summary>
		public abstract Type ViewTypeForTemplateHints { get; }

		/// <summary>
		/// When overridden to return a function, GetData calls it once per target with every
		/// fetched row and uses the row it returns, instead of matching on the target ID.
		/// </summary>
		public virtual Func<EmailTarget, List<Tdatasource>, Tdatasource> TemplateSelector {
			get { return null; }
		}
		// The property on the datasource row whose value is carried into the
		// SelectorID of each EmailTarget built by GetEmailAddresses.
		// This allows one recipient to receive several separate emails,
		// such as multiple invoices generated for the one person.
		public virtual string PropertyNameForDataSelection
		{
			get { return null; }	
		}

		/// <summary>
		/// The name of the ID property used to build the targets;
		/// defaults to the ParentIDPropertyName.
		/// </summary>
		public virtual string TargetIDPropertyName {
			get { return ParentIDPropertyName; }
		}

		/// <summary>
		/// Fetches one ParameterDictionary per target through GetData and enriches each row in a
		/// fixed order: parent keys first, then metadata, then display formatting. Because metadata
		/// is written after ParentID and ParentSystemClassID, a metadata key with either name
		/// replaces it. Formatting runs last, so it also applies to metadata values whose keys
		/// match an attributed property.
		/// </summary>
		private Dictionary<EmailTarget, ParameterDictionary> GetDataWithParentIntact(ParameterDictionary Parameters, List<EmailTarget> targets, Dictionary<string, object> MetaData) {
			Dictionary<EmailTarget, ParameterDictionary> _data = GetData(Parameters, targets);
			if (_data != null && _data.Count > 0) {
				// These values are read once before the loop so that every row receives the same
				// parent values and hint type.
				int ParentSystemClassID = this.ParentSystemClassID;
				string ParentIDPropertyName = this.ParentIDPropertyName;
				Type type = this.ViewTypeForTemplateHints;

				// Only the contents of each row dictionary change inside this loop; _data itself
				// gains and loses no keys, so enumerating its Keys stays valid.
				foreach (EmailTarget key in _data.Keys) {
					ParameterDictionary row = _data[key];

					// With an empty ParentIDPropertyName, neither parent key is written. ParentID
					// is copied only when the row already holds the named key, but
					// ParentSystemClassID is written to every row in this branch.
					if (!String.IsNullOrEmpty(ParentIDPropertyName)) {
						if (row.ContainsKey(ParentIDPropertyName))
							row["ParentID"] = row[ParentIDPropertyName];

						row["ParentSystemClassID"] = ParentSystemClassID;
					}

					// The whole metadata dictionary is stored under "MetaDatas", and each entry is
					// also copied to the top level so templates can refer to it directly by name.
					if (MetaData != null) {
						row["MetaDatas"] = MetaData;

						foreach (string mdk in MetaData.Keys) {
							row[mdk] = MetaData[mdk];
						}
					}

					if (type != null) {
						// The keys are copied first so the loop does not walk the live key
						// collection while entries are being reassigned.
						List<string> keys = row.Keys.ToList();
						foreach (string rowKey in keys) {
							// GetProperty matches only a public property with exactly this name
							// and case. Row keys without a matching property keep their raw
							// values.
							PropertyInfo prop = type.GetProperty(rowKey);
							if (prop != null) {
								// Attributes are searched with inherit set to true, and only the
								// first DatetimeDisplay found decides the format.
								object[] displays = prop.GetCustomAttributes(typeof(DatetimeDisplay), true);
								if (displays.Length != 0) {
									object o = row[rowKey];
									// newValue stays empty for any display value not listed below.
									// A null value also formats to an empty string. In both cases
									// the row keeps its original value.
									string newValue = "";
                                    var display = (displays[0] as DatetimeDisplay).Display;
									switch (display) {
										case DatetimeDisplayEnum.LongDateShortTime:
											newValue = String.Format("{0:f}", o);
											break;
										case DatetimeDisplayEnum.ShortDate:
											newValue = String.Format("{0:d}", o);
											break;
										case DatetimeDisplayEnum.ShortDateShortTime:
											newValue = String.Format("{0:g}", o);
											break;
										case DatetimeDisplayEnum.ShortTime:
											newValue = String.Format("{0:t}", o);
											break;
									}
									if (!String.IsNullOrEmpty(newValue))
										row[rowKey] = newValue;
								}

								// IsMoney is checked after the date formatting. A property
								// carrying both gets the date string here, and "C2" leaves a
								// string unchanged. A null value, unlike in the date branch, is
								// replaced with an empty string.
								object[] types = prop.GetCustomAttributes(typeof(IsMoney), true);
								if (types.Length != 0) {
									object o = row[rowKey];													
									// "C2" is a currency format with two decimals in the current
									// culture; for example, 1234.5 becomes "$1,234.50" under
									// en-US.
									row[rowKey] = String.Format("{0:C2}", o);
								}
							}
						}
					}
				}
			}

			return _data;
		}

		/// <summary>
		/// Creates a fresh datasource instance on each call; no instance is cached or shared
		/// between the form's steps.
		/// </summary>
		internal Tdatasource GetDatasource() {
			return Activator.CreateInstance(typeof(Tdatasource)) as Tdatasource;
		}

		/// <summary>
		/// Reads the selected IDs, runs the datasource and sorts each returned row into a hit or a
		/// miss. HitCount and MissCount together equal the number of rows. PropertyNames and
		/// Markers are filled from the first row only and stay null when the datasource returns no
		/// rows. A missing address or ID property on the row type throws.
		/// </summary>
		public List<EmailTarget> GetEmailAddresses(ParameterDictionary Parameters, out int HitCount, out int MissCount, out List<string> Misses, out string PropertyNames, out List<string> Markers) {
			List<EmailTarget> rtn = new List<EmailTarget>();
			HitCount = 0;
			MissCount = 0;
			Misses = new List<string>();
			PropertyNames = null;
			Markers = null;

			// The selection IDs are looked up under this view's runtime class name as the
			// bulk-action key, falling back to the whole Parameters as a single record.
			List<Guid> ids = GetListOnPropertyName(Parameters, PropertyNameToGetSelectionIDsOn);
			var ds = GetDatasource();
			List<Tdatasource> data = ds.Run(Parameters, ids);
			if (data != null) {
				PropertyInfo print = null;
				PropertyInfo compare_id = null;

				foreach (Tdatasource row in data) {
					// Markers are taken from the first row only, on the assumption that every row
					// has the same shape.
					if (PropertyNames == null) {
						PropertyNames = GetPropertyNamesFor(row);
						Markers = GetMarkers(row, null, null);
					}

					// The PropertyInfo lookups are resolved from the first row's runtime type and
					// reused for later rows. A missing property stops the whole call with an
					// exception instead of counting a miss.
					if (print == null) {
						print = row.GetType().GetProperty(PropertyNameToGetEmailAddressFrom);
						if (print == null)
							throw new Exception("The PropertyNameToGetEmailAddressFrom (" + PropertyNameToGetEmailAddressFrom + ") for " + this.GetType().Name + " is not know on the object " + row.GetType().Name + ".");
					}
					if (compare_id == null) {
						compare_id = row.GetType().GetProperty(PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses);
						if (compare_id == null)
							throw new Exception("The PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses (" + PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses + ") for " + this.GetType().Name + " is not know on the object " + row.GetType().Name + ".");
					}

					string display = BuildEmailAddressTitleFunction(row);

					// The ID value passes through CoerceData.Coerce, so a value stored in another
					// representation can still become a Guid. The explicit cast then throws if
					// Coerce yields anything else.
					Guid CompareID = (Guid)CoerceData.Coerce(typeof(Guid), compare_id.GetValue(row), PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses);					

					string address = print.GetValue(row) as string;

					// see if user and/or db admin have set Email to never.
					EmailAddress.Full user;
					
					// Checked for every row, including rows with an empty address. The user out
					// value is what supplies the record titles for the do-not-email note.
					bool never = EmailAddress.App.NeverEmail(address, out user);

					// EmailAdress full has a NoEmail boolean which is a global 'Do Not Mail'
					// email value.
					if (!never && !String.IsNullOrEmpty(address)) {
						// need to pass this back to the table so that 
						// after someone gets an email, we can change some value
						// (like a flag to exclude)
						// so if an address appears twice, this still needs to be
						// per row because it is the row that choose thank you file do this.
						Guid? selectorid = null;
						string PropNames = this.PropertyNameForDataSelection;
						// SelectorID is filled only when the view names a selection property and
						// the row type has it. A missing selector property is skipped silently,
						// unlike the address and ID properties, which throw.
						if (!String.IsNullOrEmpty(PropNames)) {
							PropertyInfo selector = row.GetType().GetProperty(this.PropertyNameForDataSelection);
							if (selector != null) {								
								selectorid = (Guid)CoerceData.Coerce(typeof(Guid), selector.GetValue(row), this.PropertyNameForDataSelection);
							}
						}

						HitCount++;
						string final = address;
						// Double quotes in the name are turned into single quotes so they cannot
						// close the quoted display name. For example, name Ann "Jo" Lee with
						// address X becomes "Ann 'Jo' Lee" <X>. An empty name leaves just the bare
						// address.
						if (!String.IsNullOrEmpty(display)) {
							display = display.Replace("\"", "'");
							final = string.Format("\"{0}\" <{1}>", display, address);
						}

						// One target is added per row, so an address that appears on two rows
						// yields two targets with different TargetIDs.
						rtn.Add(new EmailTarget() { EmailAddress = final, TargetID = CompareID, SelectorID = selectorid });
					} else {
						MissCount++;
						// The appended note is HTML markup naming the address and the owning
						// record's titles, which is why Misses is marked DoNotEncode.
						if (never && user != null)
							display += string.Format("(<i>{0} is set to do not email on the record for {1}-{2}</i>)", address, user.ParentTitle, user.ParentSystemClassTitle);
						Misses.Add(display);
					}
				}
			}

			return rtn;
		}

		/// <summary>
		/// Obsolete - use the TemplateSelector to return the final datasource object.
		/// Leave this base GetData implementation here because we don't want to break 
		/// any sub-classes that do not override this honestly obsolete method.
		/// We have to handle the massaging of the parentid, parentsystemclassid and metadata
		/// in the calls to GetData when they are declared final due to them being in the interface
		/// as declared and, also, we want them to be virtual as it is nice to tailor the behavior.
		/// </summary>
		public virtual Dictionary<EmailTarget, ParameterDictionary> GetData(ParameterDictionary Parameters, List<EmailTarget> targets) {
			// Returns an empty dictionary when targets is null or the datasource yields no rows.
			// Otherwise it runs the datasource once for all target IDs and builds one row per
			// target, keyed by that target, with metadata attached by MetaDataValue.App.
			Dictionary<EmailTarget, ParameterDictionary> returnValue = new Dictionary<EmailTarget, ParameterDictionary>();
			if (targets != null) {
				List<Guid> gets = targets.Select(x => x.TargetID).ToList();
				var ds = GetDatasource();
				List<Tdatasource> data = ds.Run(Parameters, gets);
				if (data == null || data.Count == 0)
					return returnValue;

				Tdatasource template = data.First();
				// The ID property is resolved from the first row's runtime type. The lambda below
				// casts its value straight to Guid without coercion, so that property must hold a
				// Guid.
				var compare_id = template.GetType().GetProperty(this.PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses);

				foreach (var target in targets) {
					// Without a selector, the first row whose ID equals the target's TargetID is
					// used, so duplicate IDs resolve to the earliest row.
					var use = this.TemplateSelector != null ? this.TemplateSelector(target, data) :
						data.Where(x => (Guid)compare_id.GetValue(x) == target.TargetID).FirstOrDefault();
					var row = new ParameterDictionary(use);
					// AttachMetaDatas returns the dictionary to use, so its result replaces row.
					row = MetaDataValue.App.AttachMetaDatas(row, Parameters, use, null);
					returnValue[target] = row;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Treats an object array stored under BulkActionPropertyName as a list of records. Failing
		/// that, it treats the whole Parameters as a single record. A null Parameters yields an
		/// empty list.
		/// </summary>
		internal List<object> GetBulkActionArrayOrSingleRecord(ParameterDictionary Parameters, string BulkActionPropertyName) {
			List<object> returnValue = new List<object>();

			if (Parameters == null)
				return returnValue;

			var test = Parameters.GetValueOr<object[]>(BulkActionPropertyName, null);
			if (test != null) {
				return test.ToList();
			} else {
				returnValue.Add(Parameters);
				return returnValue;
			}
		}

		/// <summary>
		/// Uses the type's short Name, without its namespace, as the bulk-action key.
		/// </summary>
		internal List<object> GetBulkActionArrayOrSingleRecord<Tview>(ParameterDictionary Parameters) {
			string s = typeof(Tview).Name;
			return GetBulkActionArrayOrSingleRecord(Parameters, s);
		}

		/// <summary>
		/// Produces exactly one value per record, in record order. A dictionary record without the
		/// property adds default(T), so positions stay aligned with the records. Any read or
		/// coercion failure is rethrown with the property name and record type, with the original
		/// exception kept as the inner exception.
		/// </summary>
		internal List<T> GetListOnPropertyName<T>(ParameterDictionary Parameters, string BulkActionPropertyName, string PropertyName) {
			List<T> returnValue = new List<T>();

			List<object> toDo = GetBulkActionArrayOrSingleRecord(Parameters, BulkActionPropertyName);

			foreach (object action in toDo) {
				try {
					// Dictionary records are read by key through CoerceData.Coerce; any other
					// object goes through the GetValue extension.
					if (action as Dictionary<string, object> != null) {
						var d = action as Dictionary<string, object>;
						if (d.ContainsKey(PropertyName)) {
							returnValue.Add((T)CoerceData.Coerce(typeof(T), d[PropertyName], PropertyName));
						} else {
							returnValue.Add(default(T)); // there is still an entry for a null row.
						}
					} else {
						var value = action.GetValue<T>(PropertyName);
						returnValue.Add(value);
					}
				} catch (Exception ex) {
					throw new Exception("Unable to read property name " + PropertyName + " on a(n) " +
						Extension.GetFullName(action.GetType()), ex);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Keyed on the concrete subclass's name, so a view class named X looks for its bulk
		/// selection under "X".
		/// </summary>
		internal List<Guid> GetListOnPropertyName(ParameterDictionary Parameters, string PropertyName) {
			string s = this.GetType().Name;
			return GetListOnPropertyName<Guid>(Parameters, s, PropertyName);
		}

		internal string GetPropertyNamesFor(object obj) {
			return GetPropertyNamesFor(obj, null, null);
		}

		// ok this is for the view
		// which is being required to return
		// a list of marker items so we can 
		// pass to the body and subject email editors
		public List<String> GetMarkers(object obj, List<string> Additionals, List<string> Exclude) {
			// A null object gives null even when Additionals are supplied.
			if (obj == null) return null;

			Exclude = Exclude ?? new List<string>();

			List<String> rtn = null;

			// Dictionary rows are filtered on each value's runtime type, with null values always
			// kept. Object rows are filtered on each property's declared type.
			Dictionary<string, object> dict = obj as Dictionary<string, object>;
			if (dict != null) {
				// Names listed in DontIncludePropertyNames or Exclude are dropped, and the rest
				// are sorted with the default string comparer.
				rtn = dict.Keys.Where(x => !DontIncludePropertyNames.Contains(x)
					&& !Exclude.Contains(x)
					&& (dict[x] == null || AcceptableMarkerTypes.Contains(dict[x].GetType())))
					.OrderBy(x => x).ToList();
			} else {
				Type t = obj.GetType();
				// Only public properties are considered, and their declared type must appear
				// exactly in AcceptableMarkerTypes.
				rtn = t.GetProperties().Where(x => AcceptableMarkerTypes.Contains(x.PropertyType)
					&& !Exclude.Contains(x.Name)
					&& !DontIncludePropertyNames.Contains(x.Name))
						.Select(x => x.Name).OrderBy(x => x).ToList();
			}

			// Additionals are appended after sorting, so they come last, in their given order, and
			// are not checked for duplicates.
			if (Additionals != null) {
				if (rtn == null) rtn = new List<string>();
				rtn.AddRange(Additionals);
			}

			if (rtn == null)
				return null;

			return rtn;
		}

		/// <summary>
		/// Builds the marker list and hands it to Template.App for conversion into the display text
		/// shown under "Available Email Markers".
		/// </summary>
		internal string GetPropertyNamesFor(object obj, List<string> Additionals, List<string> Exclude) {
			List<String> data = GetMarkers(obj, Additionals, Exclude);
			return Template.App.ConvertMarkerListToDisplayString(data);
		}
		#endregion

		#region Data
		/// <summary>
		/// Membership is by exact Type, so long, short, Guid, enums and their nullable forms never
		/// become markers.
		/// </summary>
		private readonly List<Type> AcceptableMarkerTypes = new List<Type>{
			 typeof(string),
			 typeof(DateTime), typeof(Nullable<DateTime>),
			 typeof(int), typeof(Nullable<int>),
			 typeof(decimal), typeof(Nullable<decimal>),
			 typeof(float), typeof(Nullable<float>),
			 typeof(double), typeof(Nullable<double>),
			 typeof(bool), typeof(Nullable<bool>)
			};

		/// <summary>
		/// Names listed here are excluded from markers whether the row is a dictionary or an
		/// object.
		/// </summary>
		private readonly List<string> DontIncludePropertyNames = new List<string>{ 
			"SecurableName",
		};
		#endregion

		#region Form-Level Data
		/// <summary>
		/// Set by Main from the send-from picklist, and used to switch between the email form and
		/// the no-account notice.
		/// </summary>
		[DataField]
		public bool HasEmailAccounts { get; set; }

		/// <summary>
		/// Read by the upload reaction to fetch the uploaded document and build its public link.
		/// </summary>
		[DataField]
		public Guid UploadDocumentID { get; set; }

		/// <summary>
		/// Holds one of the three choice constants and selects which attachment fieldset is shown.
		/// </summary>
		[DataField]
		public string FileChoice { get; set; }

		[DataField]
		[NiceName("Include Signature on Email")]
		public bool IncludeSignature { get; set; }

		[DataField]
		[TemplateField]
		public string LabelTextForEmailSignature { get; set; }

		/// <summary>
		/// Supplies the command for the EditEmailSignature link through GetCommandFromPropertyName.
		/// The value is chosen in Main and in the EmailAccountID reaction.
		/// </summary>
		[DataField]
		public string CommandForEmailSignature { get; set; }

		/// <summary>
		/// Set from the chosen account's signature, and used as the data-awareness property for the
		/// IncludeSignature checkbox.
		/// </summary>
		[DataField]
		public Guid? EmailSignatureID { get; set; }

		/// <summary>
		/// Stored without encoding because it holds the signature's HTML, which is shown in the
		/// form and appended to outgoing bodies.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string SignatureHTML { get; set; }


		[DataField]
		public string NoEmailReason { get; set; }

		/// <summary>
		/// DoSend reads this value as a raw string and passes it unchanged to Email.App.SendEmails,
		/// which applies the first-recipient rule the label describes.
		/// </summary>
		[DataField]
		[NiceName("CC (note: only on <strong>first email</strong> recipient)",
			"CC the email address(es) you enter below on the <strong>first email</strong> that goes out. What this means is that if there are multiple recipients you have selected to receive this email, then the CC address(es) you enter in the field below will be CC'd on the email sent to the first recipient only." +
			"<br /><br />" + 
			"For example, suppose you have selected Mary, Sue, and Bob to receive this email. Now, let's say you enter cc.contact@example.com as the CC. This means cc.contact@example.com will be CC'd on the email Mary receives only." + 
			"<br /><br />" + 
			"This is done because JalmeVo sends <em>individualized</em> emails to each recipient you select rather than a <em>single</em> group email to all of them. For instance, say you select 50 people, then JalmeVo sends 50 emails out, one for each person you selected (personalized for each of them with their first name, last name, etc.) rather than one single generic email to all of them. JalmeVo must limit the CC to the first email recipient only, otherwise the CC'd email address(es) would receive 50 copies of the email." + 
			"<br /><br />" + 
			"<em>Note: You may enter multiple CC email addresses below by separating them with a comma.</em>")]
		public string ExtraBcc { get; set; }

		[DataField]
		public Guid? DatasourceID { get; set; }

		/// <summary>
		/// Always computed from a new Email instance, and the setter discards posted values, so the
		/// form always carries the Email class ID.
		/// </summary>
		[DataField]
		public int SystemClassID {
			get {
				return new Email().GetSystemClassId();
			}
			set { }		
		}

		/// <summary>
		/// The getter always returns "Html" and the setter discards input, so the form starts on
		/// Html. DoSend and the previews read the posted EmailType from the parameters instead.
		/// </summary>
		[DataField]
		[Required]
		[NiceName("Type of Email")]
		[PicklistField(PicklistName = typeof(TypeOfEmailPickList), AllowNew = false, AllowBlank = false)]
		public string EmailType { get { return "Html"; } set { } }

		[DataField]
		[PicklistField(PicklistName = typeof(SendFromEmailAccountPickList), Mode = PicklistMode.Anchored)]
		[NiceName("Send From")]
		public Guid EmailAccountID { get; set; }

		[DataField]
		[NiceName("Subject")]
		public string Subject { get; set; }

		[DataField]
		public string EmailBodyHtml { get; set; }

		[DataField]
		public string EmailBodyTemplate { get; set; }

		[DataField]
		[PicklistField(PicklistName = typeof(EmailsTemplatePickList), Mode = PicklistMode.Anchored)]
		[NiceName("Choose an Email Template")]
		public string TemplateID { get; set; }

		[DataField]
		public string EmailBodyPlainText { get; set; }

		/// <summary>
		/// MissCount and HitCount come from GetEmailAddresses in Main and drive which parts of the
		/// form are shown.
		/// </summary>
		[DataField]
		public int MissCount { get; set; }

		[DataField]
		public int HitCount { get; set; }

		[DataField]
		public string TargetString { get; set; }

		/// <summary>
		/// Unencoded because miss entries can carry the HTML do-not-email note.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string Misses { get; set; }

		[DataField]
		[DoNotEncode]
		public string BodyHtml { get; set; }

		[DataField]
		[DoNotEncode]
		public string AvailableProperties { get; set; }

		[DataField]
		public bool Uploaded { get; set; }

		[DataField]
		[NiceName("Upload File")]
		public HttpPostedFile Upload1 { get; set; }

		[DataField]
		public string Upload1Link { get; set; }

		[DataField]
		public string Upload1FileName { get; set; }

		[DataField]
		[NiceName("Attach File #1")]
		public HttpPostedFile File1 { get; set; }

		[DataField]
		[NiceName("Attach File #2")]
		public HttpPostedFile File2 { get; set; }

		[DataField]
		[NiceName("Attach File #3")]
		public HttpPostedFile File3 { get; set; }

		/// <summary>
		/// Marker names from the first datasource row, passed to the Html body editor as its marker
		/// source.
		/// </summary>
		[DataField]
		public List<string> MarkersList { get; set; }
		#endregion 

		#region Templates
		/// <summary>
		/// Placeholders are filled from Upload1Link and Upload1FileName, which the upload reaction
		/// returns.
		/// </summary>
		[TemplateField]
		public string UploadedTemplate {
			get {
				return
@"
<span>View <a href=""{{Upload1Link}}"" target=""_blank"">{{Upload1FileName}}</a>.</span>
<p>Below is a link you can copy and paste into your email.</p><p>
   </p><div style=""border: 1px solid; padding: 20px;"">
   <span>View <a href=""{{Upload1Link}}"" target=""_blank"">{{Upload1FileName}}</a>.</span>
   </div>
   <p>For your record, your full link is: </p>
   <div style=""border: 1px solid; padding: 20px;"">{{Upload1Link}}</div>

";
			}
		}

		/// <summary>
		/// ToEmailAddresses is the "; "-joined address list that Main builds.
		/// </summary>
		[TemplateField]
		public string ToTemplate {
			get {
				return "<div style=\"height: 40px\">Send Email To:  <span style=\"font-size:1.2em\">{{ToEmailAddresses}}</span></div>";
			}
		}


		[TemplateField]
		public string MissInformation {
			get {
				return "Unable to send to: {{Misses}}";
			}
		}

		[TemplateField]
		public string TargetInformation {
			get {
				return "Sending to: {{TargetString}}";
			}
		}

		/// <summary>
		/// Virtual so that a subclass can reword the message shown when HitCount is zero.
		/// </summary>
		[TemplateField]
		public virtual string EmptyTemplate {
			get {
				return "<h2>There were no email addresses to send to.</h2>";
			}
		}

		/// <summary>
		/// The #empty and #notEmpty blocks choose between a no-signature notice and the signature
		/// preview, depending on SignatureHTML.
		/// </summary>
		[TemplateField]
		public string EmailSignatureTemplate {
			get {
				return
@"{{#empty SignatureHTML}}<p>No Email Signature has been set for this email account.</p>{{/empty}}{{#notEmpty SignatureHTML}}<p><strong>Signature (to be inserted on send):</strong></p><p>{{SignatureHTML}}</p>{{/notEmpty}}<hr>";
			}
		}
		#endregion

		#region State Configuration
		/// <summary>
		/// The initial state. It collects recipients, markers, account availability and the default
		/// account's signature into one object whose property names match the form's DataFields.
		/// </summary>
		public StateConfiguration Main {
			get {
				StateConfiguration sc = new StateConfiguration {
					Command = "MAIN",
					LayoutCommand = "MAINFORM",
					Mask = "Loading...",
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
						int hc, mc;
						List<string> msses;
						string prop;
						List<string> markers;
						// The "; "-joined addresses are for display. The full EmailTarget list
						// goes out as Targets, which preview and send later post back.
						List<EmailTarget> eml = GetEmailAddresses(p, out hc, out mc, out msses, out prop, out markers) ?? new List<EmailTarget>();
						msses = msses ?? new List<string>();
						string emls = String.Join("; ", eml.Select(x => x.EmailAddress));
						string misses = String.Join(", ", msses);

						// The datasource is cast to the non-generic interface only to read its
						// DatasourceID for the form.
						var gd = GetDatasource() as IGalsanexDatasource;

						var signatureTemplate = "";
						var signatureCmd = "NoAccess";
						var signatureLbl = "Signature";

						Guid? sigID = null;

						// email accounts available?
						bool HasAccount = false;
						var accounts = new SendFromEmailAccountPickList().GetItems();
						// Accounts exist when the picklist has more than one item, or exactly one
						// item with a non-null Value. A single blank entry therefore counts as no
						// account.
						if (accounts.Count > 1 || (accounts.Count == 1 && accounts.Select(x => x.Value).FirstOrDefault() != null))
							HasAccount = true;

						// With no default account, the signature stays empty, the command stays
						// "NoAccess" and the label stays "Signature".
						var currentAccount = EmailAccount.App.GetDefaultEmailAccountForCurrentUser();

						if (currentAccount.HasValue) {
							var acct = EmailAccount.App.Get(currentAccount.Value);
							if (acct.EmailSignatureID.HasValue) {
								var sig = EmailSignature.App.Get(acct.EmailSignatureID.Value);
								signatureTemplate = sig.SignatureHTML;
								sigID = sig.EmailSignatureID;

								// The signature's owner gets the user edit command and an admin
								// gets the admin edit command. Anyone else keeps "NoAccess". The
								// EmailAccountID reaction repeats this rule, so the two must
								// change together.
								if (sig.OwnerUserID == PermissionHelper.CurrentUserID) {
									signatureCmd = "EditForUser";
									signatureLbl = "Edit Signature";
								} else if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) {
									signatureCmd = "EDIT";
									signatureLbl = "Edit Signature (Admin)";
								}
							} else {
								// When the account has no signature, admins get "NEW" and other
								// users "NewForUser".
								if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) {
									signatureCmd = "NEW";
									signatureLbl = "Create Signature (Admin)";
								}else{
									signatureCmd = "NewForUser";
									signatureLbl = "Create Signature";
								}
							}
						}

						// A fresh Guid per load, returned as DocumentID.
						var uniq = Guid.NewGuid();

						// Property names here must match the form's DataFields to be bound.
						// IncludeSignature starts true and FileChoice starts on UPLOAD_NEW.
						var rn = new
							{
								HitCount = hc,
								MissCount = mc,
								Misses = misses,
								ToEmailAddresses = emls,
								Targets = eml,
								EmailAccountID = currentAccount,
								TargetString = emls,
								AvailableProperties = prop,
								DatasourceID = gd.DatasourceID(),
								MarkersList = markers,
								SignatureHTML = signatureTemplate,
								EmailSignatureID = sigID,
								CommandForEmailSignature = signatureCmd,
								LabelTextForEmailSignature = signatureLbl,
								IncludeSignature = true,
								FileChoice = UPLOAD_NEW,
								Uploaded = false,
								DocumentID = uniq,
								HasEmailAccounts = HasAccount
							};
						return rn;
					}
				)
				};

				return sc;
			}
		}

		public StateConfiguration PreviewAllEmail {
			get {
				StateConfiguration sc = new StateConfiguration {
					Command = "PREVIEWALLEMAIL",
					LayoutCommand = "PREVIEWALLEMAILFORM",
					Launch = LaunchConfiguration.Window,
					Label = LabelConfiguration.TextAndIcon("Preview All Emails", "tw-icon-creation"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Mask = "Building Preview email...",
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
						// Targets are the EmailTarget objects that Main returned, posted back by
						// the form.
						var targets = p.GetValueOr<Object[]>("Targets",	null);
						if (targets == null || targets.Length == 0) {
							var ef = ValidationResultCollection.Success;
							ef.Message = "There were no emails to preview!";
							return ef;
						}
						
						// Set to true only by PreviewFirstEmail, to stop after the first rendered
						// target.
						bool OnlyTheFirstOne = p.GetValueOr<bool>("OnlyTheFirstOne", false);
						string emailType = p.GetValueOr<String>("EmailType", null);
						if (String.IsNullOrEmpty(emailType))
							throw new ValidationException("Please provide an Email Type!");

						StringBuilder final = new StringBuilder();						
						foreach (var target in targets) {
							// Each target is processed on its own, so the datasource runs once per
							// previewed target.
							EmailTarget et = new EmailTarget(target);

							// set the meta data into the data...

							Dictionary<string, object> md = p.GetValueOr<Dictionary<string, object>>("MetaDatas", null);

							// Builds the same enriched row that DoSend would use for this target,
							// so the preview matches the sent content.
							Dictionary<EmailTarget, ParameterDictionary> pending = GetDataWithParentIntact(p, new List<EmailTarget> { et }, md);
							if (pending == null)
								throw new Exception("Unable to get preview data!");

							ParameterDictionary row = pending[pending.Keys.FirstOrDefault()];

							string subject = p.GetValueOr<String>("Subject", "");

							Guid? templateID = p.GetValueOr<Guid?>("TemplateID", null);
							string template = p.GetValueOr<String>("EmailBodyTemplate", null);
							string html = p.GetValueOr<String>("EmailBodyHtml", null);
							string plain = p.GetValueOr<String>("EmailBodyPlainText", null);

							// EmailType picks the body source. "Template" uses the template text
							// as HTML and drops plain text. "Html" drops the template ID and plain
							// text. "Plaintext" drops the template ID and HTML. Any other value
							// keeps all three.
							if (emailType == "Template") {
								html = template;
								plain = null;
							} else if (emailType == "Html") {
								templateID = null;
								plain = null;
							} else if (emailType == "Plaintext") {
								templateID = null;
								html = null;
							}

							// The row supplies the marker values substituted into the chosen body.
							string body = Template.App.GetEmailBody(templateID, row, html, plain);							

							if (p.GetValueOr<bool>("IncludeSignature", false)) {
								string sig = p.GetValueOr<String>("SignatureHTML", null);
								if (!String.IsNullOrEmpty(sig)) {
									// A signature that starts with a "<br", "<p" or "<div" tag is
									// appended directly; any other text is joined with a "<br/>".
									// For example, "Regards" becomes body + "<br/>Regards".
									if (sig.StartsWith("<br") || sig.StartsWith("<p") || sig.StartsWith("<div"))
										body = String.Format("{0}{1}", body, sig);
									else
										body = String.Format("{0}<br/>{1}", body, sig);
								}
							}

							// The subject is templated per row, so each preview shows that
							// recipient's subject.
							subject = TextHelper.PerformSimpleTemplating(subject, row);

							// The address and subject are HTML-encoded, while the body is inserted
							// as HTML.
							final.AppendFormat("<div><div>To: {0}</div><div>Subject: {1}</div><p>{2}</p></div><hr/>",
								HttpUtility.HtmlEncode(et.EmailAddress), HttpUtility.HtmlEncode(subject), body);

							if (OnlyTheFirstOne) {
								break;
							}
						}

						// BodyHtml is the only value the preview form shows apart from Subject.
						return new { BodyHtml = final.ToString() };
					})
				};

				return sc;
			}
		}

		public StateConfiguration PreviewFirstEmail {
			get {
				StateConfiguration sc = new StateConfiguration {
					Command = "PREVIEWFIRSTEMAIL",
					LayoutCommand = "PREVIEWFIRSTEMAILFORM",
					Launch = LaunchConfiguration.Window,
					Label = LabelConfiguration.TextAndIcon("Preview First Email", "tw-icon-creation"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Mask = "Building Preview email...",
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
						// Marks the parameters and reuses PreviewAllEmail's method, so both
						// previews share one rendering path.
						p["OnlyTheFirstOne"] = true;
						return PreviewAllEmail.Method.Invoke(p);
					})
				};

				return sc;
			}
		}

		public ActionConfiguration CheckSpelling {
			get {
				ActionConfiguration ac = new ActionConfiguration() {
					Command = "CHECKSPELLING",
					Label = LabelConfiguration.TextAndIcon("Check Spelling", "tw-icon-book"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
						var f = ValidationResultCollection.Success;

						string emailHtml = p.GetValueOr<String>("EmailBodyHtml", null);
						// The dictionary and affix files are mapped from the application root
						// through HttpContext.Current, so this action needs a live request.
						string dicFile = HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.dic");
						string affFile = HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.aff");
						// Only the Html body is checked; the template and plain-text bodies are
						// not.
						var badWords = SpellCheck.CheckSpelling(emailHtml, dicFile, affFile);
						if (badWords.Count > 0) {
							StringBuilder items = new StringBuilder();
							foreach (string badWord in badWords) {
								items.AppendFormat("<li>{0}</li>", badWord);
							}
							string finalMessage = String.Format("Some words were unknown:<ul>{0}</ul>", items.ToString());
							f.Message = finalMessage;
						} else
							f.Message = "OK:  No misspelled or unknown words were found!";

						return f;
					})
				};

				return ac;
			}
		}

		public virtual ActionConfiguration SendNow {
			get {
				ActionConfiguration ac = new ActionConfiguration() {
					Command = "SENDNOW",
					Label = LabelConfiguration.TextAndIcon("Send Now", "tw-icon-sendnewemail"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					ResetDirty = true,
					Close = true,
					Mask = "Building and Sending emails...",
					OperatingOnTypes = new List<Type> { typeof(Email) },
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
						// DoSend sets Data to the EmailResult list only on success, and that list
						// is what OnSendNowSuccess receives.
						var rtn = DoSend(p, true);
						if (rtn.WasSuccessful)
							rtn += OnSendNowSuccess(rtn.Data as List<EmailResult>);

						return rtn;
					})
				};

				return ac;
			}
		}

		public ActionConfiguration SaveDrafts {
			get {
				ActionConfiguration ac = new ActionConfiguration() {
					Command = "SAVEDRAFT",
					Label = LabelConfiguration.TextAndIcon("Save as Draft", "tw-icon-save"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					ResetDirty = true,
					Close = true,
					Mask = "Building and Saving drafts...",
					OperatingOnTypes = new List<Type> { typeof(Email) },
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) => {
						// Passing false makes the first argument to SendEmails true, the same path
						// SendNow uses but with that flag inverted.
						return DoSend(p, false);
					})
				};

				return ac;
			}
		}

		/// <summary>
		/// Resolves targets, validates the account, subject and type, prepares the bodies and
		/// signature, loads each target's row and attachments, then hands everything to
		/// Email.App.SendEmails. Validation failures throw ValidationException. An empty recipient
		/// set returns a success result with a message instead.
		/// </summary>
		protected ValidationResultCollection DoSend(ParameterDictionary Parameters, bool SendNow) {
			List<EmailTarget> real = new List<EmailTarget>();
			object[] targets = Parameters.GetValueOr<Object[]>("Targets", null);

			if (targets == null || targets.Length == 0) {
				// Without posted Targets, a comma-separated EmailAddresses string is used, giving
				// targets that carry only an address. Parts are not trimmed, so "a, b" yields " b"
				// with a leading space.
				var emails = Parameters.GetValueOr<String>("EmailAddresses", null);
				var parts = String.IsNullOrEmpty(emails) ? new List<string>() : emails.Split(',').ToList();
				if (parts == null || parts.Count == 0) {
					var ef = ValidationResultCollection.Success;
					ef.Message = "There were no emails to send!";
					return ef;
				}

				real = parts.Select(t => new EmailTarget() { EmailAddress = t }).ToList();
			} else {
				real = targets.Select(target => new EmailTarget(target)).ToList();
			}

			string subject = Parameters.GetValueOr<String>("Subject", "");
			Guid? fromEmailAccountID = Parameters.GetValueOr<Guid?>("EmailAccountID", null);
			Guid? templateid = Parameters.GetValueOr<Guid?>("TemplateID", null);
			string template = Parameters.GetValueOr<String>("EmailBodyTemplate", null);
			// for POST, the data gets sent over as blank if not filled out.
			string html = Parameters.GetValueOr<String>("EmailBodyHtml", null);
			string plaintext = Parameters.GetValueOr<String>("EmailBodyPlainText", null);
			string type = Parameters.GetValueOr<String>("EmailType", null);

			// Checks run in this order, so the first missing value is the one reported.
			if (!fromEmailAccountID.HasValue)
				throw new ValidationException("Please provide an email account.");

			if (String.IsNullOrEmpty(subject))
				throw new ValidationException("Subject cannot be empty.");

			if (String.IsNullOrEmpty(type))
				throw new ValidationException("Please provide the email type.");

			// Same body-source selection as the preview, so sending and previewing treat EmailType
			// alike.
			if (type == "Template") {
				html = template;
				plaintext = null;
			} else if (type == "Html") {
				templateid = null;
				plaintext = null;
			} else if (type == "Plaintext") {
				templateid = null;
				html = null;
			}

			if (Parameters.GetValueOr<bool>("IncludeSignature", false)) {
				string sig = Parameters.GetValueOr<String>("SignatureHTML", null);
				if (!String.IsNullOrEmpty(sig)) {
					// Same block-tag rule as the preview for joining the signature to the HTML
					// body.
					if (sig.StartsWith("<br") || sig.StartsWith("<p") || sig.StartsWith("<div"))
						html = String.Format("{0}{1}", html, sig);
					else
						html = String.Format("{0}<br/>{1}", html, sig);

					// This will appear above images, lol
					if (!String.IsNullOrEmpty(sig)) {
						// String.Format renders null as empty, so a null plain-text body becomes
						// two newlines followed by the signature's text. The plain-text value is
						// therefore non-null after this step whatever the email type.
						plaintext = String.Format("{0}\n\n{1}", plaintext, TextHelper.GetCleanTextFromHtml(sig));
					}
				}
			}
			
			string extraBcc = Parameters.GetValueOr<String>("ExtraBcc", null);

			Dictionary<string, object> md = Parameters.GetValueOr<Dictionary<string, object>>("MetaDatas", null);

			// Built once for all targets, with the same enrichment the preview uses.
			Dictionary<EmailTarget, ParameterDictionary> data = GetDataWithParentIntact(Parameters, real, md);

			HttpPostedFile one = Parameters.GetValueOr<HttpPostedFile>("File1", null);
			HttpPostedFile two = Parameters.GetValueOr<HttpPostedFile>("File2", null);
			HttpPostedFile three = Parameters.GetValueOr<HttpPostedFile>("File3", null);

			var lookme = new List<Attachment>{};

			// Only posted files become attachments; an empty list is passed when none were posted.
			if(one!=null)
				lookme.Add(WebHelper.ConvertToAttachment(one));
			if(two!=null)
				lookme.Add(WebHelper.ConvertToAttachment(two));
			if(three!=null)
				lookme.Add(WebHelper.ConvertToAttachment(three));

			// A true SendNow passes false as the first argument, and SaveDrafts passes true.
			var rtn = Email.App.SendEmails(
						!SendNow,
						true,
						extraBcc,
						fromEmailAccountID.Value,
						subject,
						type,
						templateid,
						html,
						plaintext,
						data,
						lookme);

			if (rtn.WasSuccessful) {
				// above call does not return a list of everyone sent to.
				// to allow passing onto the next step - put the list back in the result set.
				List<EmailResult> finalList = new List<EmailResult>();
				// Every resolved target is listed with only its Target set, whatever happened to
				// each address.
				foreach (EmailTarget et in real) {
					var res = new EmailResult();
					res.Target = et;
					finalList.Add(res);
				}
				rtn.Data = finalList;
			}

			return rtn;
		}

		public ActionConfiguration Close {
			get {
				// A standard close action from ActionLibrary with the given labels.
				return ActionLibrary.Close("Close", "Cancel");
			}
		}
		#endregion

		#region View-Level Configuration
		/// <summary>
		/// Opens DocumentView to upload a document. On return, the listed values are copied back
		/// into this form, and they trigger the upload reaction.
		/// </summary>
		public ViewLinkConfiguration UploadDocument {
			get {
				ViewLinkConfiguration lc = new ViewLinkConfiguration {
					Command = "PUBLICOWNERNEW",
					Label = LabelConfiguration.TextAndIcon("Upload", "tw-icon-cloudupload"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),				
					ViewName = typeof(DocumentView),
					SecureWith = null,
					ApplyParametersOnReturn = new List<string> { "Upload1Link", "Uploaded", "Upload1FileName", "UploadDocument" }
				};

				return lc;
			}
		}

		/// <summary>
		/// The command comes from CommandForEmailSignature, so the same link opens the create or
		/// edit view that Main or the account reaction chose.
		/// </summary>
		public ViewLinkConfiguration EditEmailSignature {
			get {
				ViewLinkConfiguration lc = new ViewLinkConfiguration {
					ViewName = typeof(EmailSignatureView),
					Label = LabelConfiguration.TextAndIcon("Signature", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					GetCommandFromPropertyName = "CommandForEmailSignature"
				};

				return lc;
			}
		}

		/// <summary>
		/// NewEmailTemplate and EditEmailTemplate both open EmailsTemplateView, with "NEW" and
		/// "EDIT" respectively.
		/// </summary>
		public ViewLinkConfiguration NewEmailTemplate {
			get {
				ViewLinkConfiguration lc = new ViewLinkConfiguration {
					Command = "NEW",
					ViewName = typeof(EmailsTemplateView),
					Label = LabelConfiguration.TextAndIcon("New Template", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
				};

				return lc;
			}
		}

		public ViewLinkConfiguration EditEmailTemplate {
			get {
				ViewLinkConfiguration lc = new ViewLinkConfiguration {
					Command = "EDIT",
					ViewName = typeof(EmailsTemplateView),
					Label = LabelConfiguration.TextAndIcon("Edit Template", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
				};

				return lc;
			}
		}
		#endregion

		#region Layout Configuration
		public LayoutConfiguration MainForm {
			get {
				var topToolbar = new List<ToolbarItemConfiguration> {
					ToolbarItemConfiguration.Action("Close")
				};
				// Help is looked up for PersonSendEmailView's MAINFORM layout whatever the
				// subclass, and the help button is added only when a feature exists.
				Guid? featureID = Feature.App.GetFeatureIDForViewLayout(typeof(PersonSendEmailView), "MAINFORM");
				if (featureID.HasValue)
					topToolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", featureID)));

				// DataFields lists the values the form carries and posts back. Names read from the
				// parameters, such as Targets, MetaDatas and File1 to File3, must appear here to
				// reach DoSend and the previews.
				return new FormConfiguration {
					LabelWidth = 100,
					Label = LabelConfiguration.TextAndIcon(FormTitle, "tw-icon-edit"),
					LayoutCommand = "MAINFORM",
					DataFields = new List<string> {
						"ToEmailAddresses",
						"TemplateID",
						"EmailAccountID",
						"Subject",
						"EmailType",
						"MetaDatas",
						"EmailBodyHtml",
						"EmailBodyPlainText",
						"EmailBodyTemplate",
						"Targets",
						"Misses",
						"TargetString",
						"MissCount",
						"HitCount",
						"AvailableProperties",
						"File1", "File2", "File3",
						"SystemClassID", "DatasourceID",
						"MarkersList",
						"ExtraBcc",
						"NoEmailReason",
						"SignatureHTML",
						"EmailSignatureID",
						"CommandForEmailSignature",
						"LabelTextForEmailSignature",
						"IncludeSignature",

						"FileChoice",
						"Upload1",
						"Upload1Link",
						"Upload1FileName",
						"Uploaded",
						"UploadedTemplate",
						"DocumentID",
						"UploadDocumentID",
						"UploadDocument",
						"HasEmailAccounts"
					},
					TopToolbar = topToolbar,

					FocusPropertyName = "Subject",
					ListenForDataChanges = true,
					Items = new List<LayoutFieldConfiguration> {
						ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
						FieldConfiguration.TemplateField("ToTemplate")
							.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "Targets", Type = DataAwareChangeTypeEnum.Equals, Value = null }),
						FieldConfiguration.TemplateField("{{#gt HitCount 50}}<div class=\"alert alert-danger\">Your email has <b>{{HitCount}}</b> recpients which can cause issues with some mail providers such as Google.  Try sending to fewer recipients.</div>{{/gt}}"),
						new FieldSetConfiguration { Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("TargetInformation") }, Collapsed = true, Collapsible = true, Label = LabelConfiguration.TextOnly("<span style=\"Color:Green\">Sending to {{HitCount}}</span>") },
						new FieldSetConfiguration { Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("MissInformation") }, Collapsed = true, Collapsible = true, Label = LabelConfiguration.TextOnly("<span style=\"color:Red\">Unable to send to {{MissCount}}</span>"),
							DataAwareness = new DataAwareChangeConfiguration { PropertyName = "MissCount", Type = DataAwareChangeTypeEnum.HasValue, Value = 0 }
						},
						ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto("EmailAccountID"),
							new Fast.Horizontal(new Fast.Fields.Horizontal { FieldConfiguration.Auto("Subject"), FieldConfiguration.Auto("ExtraBcc"), FieldConfiguration.Auto("EmailType") }),
							new FieldSetConfiguration { Collapsed = true, Collapsible = true, Label = LabelConfiguration.TextOnly("Available Email Markers"), Items = new List<LayoutFieldConfiguration> {
								FieldConfiguration.TemplateField("{{AvailableProperties}}").WithCssClass("tw-markers-wrapper")
							} },
							ContainerConfiguration.Fieldset("Build Email Body from Template", new FieldSetConfiguration { LabelWidth = 100, Items = new List<LayoutFieldConfiguration> {
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
								FieldConfiguration.Auto("TemplateID").Flex(10),
								FieldConfiguration.Button("NewEmailTemplate").Flex(1),
								FieldConfiguration.Button("EditEmailTemplate").Flex(1).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "TemplateID", Value = null, Type = DataAwareChangeTypeEnum.HasValue })
							}).WithCssClass("tw-quickadd-row-buttons"),

							SubviewConfiguration.Simple("Email Data", typeof(MetaDataGroupDynamicForm), "GRID")
										.WithMap("EmailID", "ParentID")
										.WithPropertyName("MetaDatas")
										.WithSize(SizeConfiguration.AnchorValue(99))
										.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "TemplateID", Type = DataAwareChangeTypeEnum.Additive }),

							FieldConfiguration.HtmlEditor("EmailBodyTemplate", "null", HtmlEditorModeEnum.Advanced),
							new FH(new FFH { FieldConfiguration.Auto("SignatureHTML")
										.WithTemplate(this.EmailSignatureTemplate), 
									FieldConfiguration.Button("EditEmailSignature") }),
							FieldConfiguration.CheckBox("IncludeSignature")
											.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "EmailSignatureID", Value = null, Type = DataAwareChangeTypeEnum.HasValue }),
							FieldConfiguration.TemplateField("<hr>")
							},
							DataAwareness = new DataAwareChangeConfiguration { PropertyName = "EmailType", Type = DataAwareChangeTypeEnum.Equals, Value = "Template" }
							}),
							ContainerConfiguration.Fieldset("Html Body Email",
								new FieldSetConfiguration {
									Items = new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.HtmlEditor("EmailBodyHtml", "", HtmlEditorModeEnum.SimpleButStyling, "MarkersList").WithSize(SizeConfiguration.Anchor95AndHeight(400)), 
										new FH(new FFH
										{ 
											FieldConfiguration.Auto("SignatureHTML")
												.WithTemplate(this.EmailSignatureTemplate), 
											FieldConfiguration.Button("EditEmailSignature") 
										}),
										FieldConfiguration.CheckBox("IncludeSignature")
											.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "EmailSignatureID", Value = null, Type = DataAwareChangeTypeEnum.HasValue })
										, FieldConfiguration.Button("CheckSpelling")
									},
									DataAwareness = new DataAwareChangeConfiguration { PropertyName = "EmailType", Type = DataAwareChangeTypeEnum.Equals, Value = "Html" }
								}
							).WithCssClass("tw-send-email-view-html-email-body"),
							ContainerConfiguration.Fieldset("Plaintext Email Body",
								new FieldSetConfiguration {
									Items = new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.TextArea("EmailBodyPlainText", "").WithSize(SizeConfiguration.Anchor95AndHeight(400)),
										new FH(new FFH 
										{ 
											FieldConfiguration.Auto("SignatureHTML")
												.WithTemplate(this.EmailSignatureTemplate), 
											FieldConfiguration.Button("EditEmailSignature") 
										}),
										FieldConfiguration.CheckBox("IncludeSignature")
											.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "EmailSignatureID", Value = null, Type = DataAwareChangeTypeEnum.HasValue })
									},
									DataAwareness = new DataAwareChangeConfiguration { PropertyName = "EmailType", Type = DataAwareChangeTypeEnum.Equals, Value = "Plaintext" }
								}
							).WithCssClass("tw-send-email-view-plain-email-body"),
							ContainerConfiguration.Fieldset("Attach Files",
								new FieldSetConfiguration{
									Collapsed = true,
									Items = new List<LayoutFieldConfiguration>
										{
											new RadioGroupConfiguration { Items = new List<PickListItem> {
													   new PickListItem(UPLOAD_NEW, UPLOAD_NEW), 
													   new PickListItem(EXISTING_FILES, EXISTING_FILES),
													   new PickListItem(ATTACHMENTS, ATTACHMENTS)
													 }, PropertyName = "FileChoice" },
											new FieldSetConfiguration {
												Label = LabelConfiguration.EmptyLabel(), Collapsed = false, Collapsible = false, DataAwareness = new DataAwareChangeConfiguration {
													PropertyName = "FileChoice", Type = DataAwareChangeTypeEnum.Equals, Value = UPLOAD_NEW
												},
												Items = new List<LayoutFieldConfiguration>
												{
													FieldConfiguration.Button("UploadDocument")
														.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "Uploaded", Type = DataAwareChangeTypeEnum.Equals, Value = false }),
													FieldConfiguration.TemplateField("UploadedTemplate")
														.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "Uploaded", Type = DataAwareChangeTypeEnum.Equals, Value = true })
												}
											},
											new FieldSetConfiguration
											{
												Label = LabelConfiguration.EmptyLabel(), Collapsed = false, Collapsible = false, DataAwareness = new DataAwareChangeConfiguration
												{
													PropertyName = "FileChoice", Type = DataAwareChangeTypeEnum.Equals, Value = EXISTING_FILES
												},
												Items = new List<LayoutFieldConfiguration>
												{
													SubviewConfiguration.SimpleAsFit("", typeof(DocumentView), "PUBLICOWNERGRID").WithMap("UserID", "OwnerUserID")
												}
											},
											new FieldSetConfiguration {
												Label = LabelConfiguration.EmptyLabel(), Collapsed = false, Collapsible = false, DataAwareness = new DataAwareChangeConfiguration {
													PropertyName = "FileChoice", Type = DataAwareChangeTypeEnum.Equals, Value = ATTACHMENTS
												},
												Items = new List<LayoutFieldConfiguration>
												{
													FieldConfiguration.TemplateField("<span style='font-size: 14px; font-weight: bold; color: #D9534F'>Note: Any files you attach will not be saved to draft.</span>"),
													FieldConfiguration.FileUpload("File1"),
													FieldConfiguration.FileUpload("File2"),
													FieldConfiguration.FileUpload("File3")
												}
											}
										}
								}
							),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
								FieldConfiguration.Button("PreviewFirstEmail"),
								FieldConfiguration.Button("PreviewAllEmail"),
								FieldConfiguration.Button("SendNow"),
								FieldConfiguration.Button("SaveDrafts") })
							.WithCssClass("tw-send-email-buttons")
							}).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HitCount", Value = 0, Type = DataAwareChangeTypeEnum.HasValue }),

						FieldConfiguration.TemplateField(EmptyTemplate)
							.WithDataAwareness(new DataAwareChangeConfiguration
									{
										PropertyName = "HitCount",
										Value = 0,
										Type = DataAwareChangeTypeEnum.Equals
									}
							)
						})
						.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasEmailAccounts", Value = false, Type = DataAwareChangeTypeEnum.HasValue }),
						FieldConfiguration.TemplateField("This User account is not tied to any Email Accounts. Please contact your database administrator to enable emailing.").WithDataAwareness(new DataAwareChangeConfiguration {
							PropertyName = "HasEmailAccounts", Value = false, Type = DataAwareChangeTypeEnum.Equals})
					},
					Reactions = new List<ReactionConfiguration>
					{
						new ReactionConfiguration
						{
							// Selecting a template loads its text into EmailBodyTemplate. Clearing
							// the selection returns null.
							Trigger = new ReactionTriggerConfiguration(new string[] { "TemplateID" }),
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("EmailBodyHtmlChanges",
								(ParameterDictionary p) =>
								{
									Guid? temp = p.GetValueOr<Guid?>("TemplateID", null);
									if(temp.HasValue) {
										var gt = Template.App.Get(temp.Value);
										return new { EmailBodyTemplate = gt.TemplateText };
									}else
										return null;
								})
						},
						new ReactionConfiguration
						{							
							Trigger = new ReactionTriggerConfiguration(new string[] { "EmailAccountID" }),
							TemplateRefreshes = new List<string> {
								"SignatureHTML",
								"LabelTextForEmailSignature"
							},
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("EmailAccountIDChangeSig",
								(ParameterDictionary p) =>
								{
									// Recomputes the signature fields for the newly chosen
									// account, using the same owner and admin rule as Main.
									var signatureTemplate = "";
									var signatureCmd = "NoAccess";
									var signatureLbl = "Signature";

									Guid? sigID = null;
									
									Guid? curid = p.GetValueOr<Guid?>("EmailAccountID", null);

									if (curid.HasValue) {
										var acct = EmailAccount.App.Get(curid.Value);
										if (acct.EmailSignatureID.HasValue) {
											var sig = EmailSignature.App.Get(acct.EmailSignatureID.Value);
											signatureTemplate = sig.SignatureHTML;
											sigID = sig.EmailSignatureID;
											if (sig.OwnerUserID == PermissionHelper.CurrentUserID) {
												signatureCmd = "EditForUser";
												signatureLbl = "Edit Signature";
											} else if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) {
												signatureCmd = "EDIT";
												signatureLbl = "Edit Signature (Admin)";
											}
										} else {
											if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) {
												signatureCmd = "NEW";
												signatureLbl = "Create Signature (Admin)";
											} else {
												signatureCmd = "NewForUser";
												signatureLbl = "Create Signature";
											}
										}
									}

									return new { SignatureHTML = signatureTemplate, EmailSignatureID = sigID, CommandForEmailSignature = signatureCmd, LabelTextForEmailSignature = signatureLbl };
								})
						},
						new ReactionConfiguration
						{
							Trigger = new ReactionTriggerConfiguration(new string[] { "UploadDocument", "Uploaded" }),
							TemplateRefreshes = new List<string> {"UploadedTemplate"},
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Upload1ReactionMethodEmailViewBase",
								(ParameterDictionary p) =>
								{
									// When an uploaded document ID is present, the document's
									// title and a public link built from its code and its
									// extension without the dot (".pdf" gives "pdf") are returned,
									// and Uploaded is set to true. Otherwise the parameters come
									// back unchanged.
									Guid? extradocID = p.GetValueOr<Guid?>("UploadDocumentID", null);
									if (extradocID.HasValue) {
										var fd = Document.App.Get(extradocID.Value);

										return new { Upload1FileName = fd.Title, Upload1Link = Document.App.GetLinkForPublicFile(fd.PublicCode, 
									"",
									fd.Extension.Replace(".", string.Empty)), Uploaded = true };
										
									}else
										return p;
								})
						}
					}
				};
			}
		}

		/// <summary>
		/// PreviewFirstEmailForm builds a new object on each call, so changing its command and
		/// label here does not alter the first-email form.
		/// </summary>
		public LayoutConfiguration PreviewAllEmailForm {
			get {
				var backing = PreviewFirstEmailForm;
				backing.LayoutCommand = "PREVIEWALLEMAILFORM";
				backing.Label = LabelConfiguration.TextOnly("Preview All Emails");
				return backing;
			}
		}

		public LayoutConfiguration PreviewFirstEmailForm {
			get {
				// Shows Subject as posted, not per-row templated; the per-row subjects appear
				// inside BodyHtml.
				return new FormConfiguration {
					LayoutCommand = "PREVIEWFIRSTEMAILFORM",
					Label = LabelConfiguration.TextOnly("Preview First Email"),					
					Size = SizeConfiguration.Box(800,1000),
					DataFields = new List<string> { "BodyHtml", "Subject" },
					TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },					
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("{{Subject}}<br/><br/>"),
						FieldConfiguration.TemplateField("{{BodyHtml}}")
					}
				};
			}
		}
		#endregion
	}
}
