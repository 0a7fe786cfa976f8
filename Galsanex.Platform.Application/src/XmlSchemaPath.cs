namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The namespace prefix of the XML types the data objects serialize to.
    /// </summary>
    public static class XmlSchemaPath
    {
        public const string SchemaNamespace = "https://www.schemas.example/schemas/";
    }
}
