/*
 * Holds a nullable Guid titled Person System Custom Form Fields under person.systemmetadatagroupid
 * in the People category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PersonSystemMetaDataGroupID : ClientSettingBase<Guid?, PersonSystemMetaDataGroupID>
    {
        public override string Title => "Person System Custom Form Fields";
        public override string Key => "person.systemmetadatagroupid";
        public override string CategoryTitle => "People";
    }
}
