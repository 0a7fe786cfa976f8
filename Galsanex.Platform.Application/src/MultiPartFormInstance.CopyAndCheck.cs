/*
 * Copies a multi-part form instance along with its data items, and checks whether an instance is
 * ready to submit. Copy saves a new instance under a fresh ID. It then copies each data item that
 * has an MPF base ID not listed in _dont_copy_Mpfs, points the copy at the new instance and copies
 * its metadata values. Every step adds to one ValidationResultCollection. PerformFinalCheck lists,
 * as HTML, each page item lacking a true page-complete marker, plus an optional eSignature notice,
 * in a single INFORM result. FormAllowsCanHelpCoverCosts reads a flag from the instance's form
 * template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance>
    {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, Full, Guid, App>
        {
            /// <summary>
            /// The intent of this routine is to copy the form instance and note ad hoc changes that should
            /// take place on the new form.
            /// </summary>
            /// <param name="MultiPartFormInstanceID"></param>
            /// <param name="NewInstance"></param>
            /// <returns></returns>
            public static ValidationResultCollection Copy(Guid MultiPartFormInstanceID, out MultiPartFormInstance NewInstance)
            {
                var result = ValidationResultCollection.Success;

                var oldInstance = Get(MultiPartFormInstanceID);

                // A null lookup sets NewInstance to null and returns the untouched Success result.
                if(oldInstance != null)
                {
                    NewInstance = new MultiPartFormInstance();

                    NewInstance.CopyProperties(oldInstance);

                    // The copy gets its own key, and the copied data items below are linked to
                    // this new ID.
                    NewInstance.MultiPartFormInstanceID = Guid.NewGuid();

                    result += Update(NewInstance);

                    if (result.WasSuccessful)
                    {
                        var oldInstanceData = MultiPartFormInstanceData.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null).PagedData;

                        if(oldInstanceData != null)
                        {
                            foreach(var oldItem in oldInstanceData)
                            {
                                // Data items with no MPF base ID, or whose base ID is in
                                // _dont_copy_Mpfs, are left off the copy.
                                if (oldItem.MPFBaseID.HasValue == false || _dont_copy_Mpfs.Contains(oldItem.MPFBaseID.Value))
                                {
                                    continue;
                                }

                                var newItem = new MultiPartFormInstanceData();

                                newItem.CopyProperties(oldItem);

                                newItem.MultiPartFormInstanceDataID = Guid.NewGuid();

                                newItem.MultiPartFormInstanceID = NewInstance.MultiPartFormInstanceID;

                                result += MultiPartFormInstanceData.App.Update(newItem);

                                // This check reads the cumulative result. After any earlier
                                // failure, metadata copying is skipped for this item and every
                                // later one, while the item Updates themselves keep running.
                                if (result.WasSuccessful)
                                {
                                    result += MetaDataValue.App.CopyTo(oldItem.MultiPartFormInstanceDataID, newItem.MultiPartFormInstanceDataID, newItem.GetSystemClassId());
                                }
                            }//end foreach
                        }//end if
                    }//end if
                }
                else
                {
                    NewInstance = null;
                }//end if

                // Any failure, even one after the new instance was saved, hands the caller a null
                // NewInstance.
                if (!result.WasSuccessful)
                    NewInstance = null;

                return result;
            }
            public static ValidationResultCollection PerformFinalCheck(Guid MultiPartFormInstanceID, bool CheckSignatureRequirement)
            {
                var result = ValidationResultCollection.Success;

                var profile = MultiPartFormInstance.App.GetFullWithOutHtmlIntact(MultiPartFormInstanceID);

                if (profile == null)
                    throw new Exception("The Instance does not exist!");

                // Items based on the signature summary view are never reported as incomplete.
                var ignored_MPFBaseIDs = new List<Guid>()
                {
                    new Views.SignatureSummaryMPFView().MPFBaseID
                };

                //cache a copy of data beacause our Linq queries won't do well against XML data

                var data = MultiPartFormInstanceData.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null);

                var html_items = new List<string>();

                foreach (var page in profile.Pages)
                {
                    var current_incomplete_pageitems = new List<string>();

                    foreach (var item in page.PageItems)
                    {
                        if (ignored_MPFBaseIDs.Contains(item.MPFBaseID))
                            continue;

                        // An item counts as complete only when the cached data holds a
                        // ____PAGE_IS_COMPLETE row for that page item whose TextValue equals
                        // true.ToString(). This is a case-sensitive string match, so a stored
                        // lowercase "true" would not count.
                        var instanceDataItem_PageIsCompleteValue = data.Where(x => x.MultiPartFormPageItemID == item.MultiPartFormPageItemID && x.PropertyName == "____PAGE_IS_COMPLETE" && x.TextValue == true.ToString()).Count();

                        if (instanceDataItem_PageIsCompleteValue == 0)
                        {
                            current_incomplete_pageitems.Add(string.Format("<li>{0}</li>", item.Title));
                        }//end if
                    }//end foreach

                    if (current_incomplete_pageitems.Count > 0)
                    {
                        // For example, page "Contact" with incomplete items A and B adds
                        // "Contact:<br/><ul><li>A</li><li>B</li></ul><br/>". Pages whose items are
                        // all complete add nothing.
                        html_items.Add(string.Format("{0}:<br/><ul>{1}</ul><br/>", page.Title, string.Join("", current_incomplete_pageitems)));
                    }//end if
                }//end foreach

                if (CheckSignatureRequirement)
                {
                    var form = MultiPartForm.App.Get(profile.MultiPartFormID);

                    // The notice appears only when the form requires a signature,
                    // SignaturesAllowed is exactly "eSignature", and the instance Signature is
                    // null or empty.
                    if (form.RequireSignature && string.IsNullOrEmpty(profile.Signature) && form.SignaturesAllowed == "eSignature")
                    {
                        html_items.Add("An eSignature is required to complete this form.");
                    }//end if
                }//end if

                // With nothing missing, the Success result is returned unchanged. If only the
                // signature is missing, its notice still appears under the "Some pages are
                // incomplete" heading.
                if (html_items.Count > 0)
                {
                    result.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.INFORM,
                        Message = string.Format("Some pages are incomplete!  This form cannot be submitted until they are complete:<br/>{0}", string.Join("", html_items))
                    });
                }//end if

                return result;
            }
            /// <summary>
            /// Throws when the instance is not found. Otherwise it returns the form template's
            /// ShowHelpUsCoverCosts flag.
            /// </summary>
            public static bool FormAllowsCanHelpCoverCosts(Guid MultiPartFormInstanceID)
            {
                var instance = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);

                if (instance == null)
                    throw new Exception(string.Format("The instance indicated was not found! ({0})", MultiPartFormInstanceID));

                var template = MultiPartForm.App.Get(instance.MultiPartFormID);

                bool result = template.ShowHelpUsCoverCosts;

                return result;
            }
        }//end class
    }//end class
}//end namespace
