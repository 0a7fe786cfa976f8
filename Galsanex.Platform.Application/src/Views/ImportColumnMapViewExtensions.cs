using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public static class ImportColumnMapViewExtensions
    {
        /// <summary>
        /// The edit form of a saved map gets the file upload and its Load File button, so a new file
        /// can be put through the map (DOMAPPEDFILEUPLOADFOREDIT, then RESOLVEFOREDIT).
        /// </summary>
        public static LayoutConfiguration ModifyForImport(this LayoutConfiguration layout)
        {
            if (layout.DataFields == null) layout.DataFields = new List<string>();
            layout.DataFields.AddingUnique(nameof(ImportColumnMapView.ImportFile));
            layout.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.FileUpload(nameof(ImportColumnMapView.ImportFile)),
                FieldConfiguration.Button(nameof(ImportColumnMapView.DoMappedFileUploadForEdit))
            }));
            return layout;
        }
    }
}
