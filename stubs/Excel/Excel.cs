// Stand-in for the old ExcelDataReader API (namespace Excel: ExcelReaderFactory, IExcelDataReader,
// IsFirstRowAsColumnNames, AsDataSet), written from LantaDex.ExcelHelper's calls. The workbook is
// read by the served ExcelDataReader package.
using System.Data;
using System.IO;

namespace Excel
{
    /// <summary>
    /// Only these three members are defined here, whereas the old ExcelDataReader interface derives
    /// from IDataReader and also has members such as IsValid, ExceptionMessage and Read.
    /// </summary>
    public interface IExcelDataReader
    {
        bool IsFirstRowAsColumnNames { get; set; }
        DataSet AsDataSet();
        void Close();
    }

    public static class ExcelReaderFactory
    {
        public static IExcelDataReader CreateOpenXmlReader(Stream fileStream)
        {
            return new OpenXmlReader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fileStream));
        }
    }

    internal class OpenXmlReader : IExcelDataReader
    {
        private readonly ExcelDataReader.IExcelDataReader reader;

        public OpenXmlReader(ExcelDataReader.IExcelDataReader reader)
        {
            this.reader = reader;
        }

        public bool IsFirstRowAsColumnNames { get; set; }

        /// <summary>
        /// One table a sheet, named after the sheet; each call reads the workbook again from the start.
        /// </summary>
        public DataSet AsDataSet()
        {
            var result = new DataSet();
            reader.Reset();
            do
            {
                var table = new DataTable(reader.Name);
                bool first = true;
                while (reader.Read())
                {
                    while (table.Columns.Count < reader.FieldCount)
                    {
                        var name = first && IsFirstRowAsColumnNames ? System.Convert.ToString(reader.GetValue(table.Columns.Count)) : null;
                        if (string.IsNullOrEmpty(name) || table.Columns.Contains(name)) name = "Column" + (table.Columns.Count + 1);
                        table.Columns.Add(name, typeof(object));
                    }
                    if (first && IsFirstRowAsColumnNames) { first = false; continue; }
                    first = false;
                    var values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++) values[i] = reader.GetValue(i);
                    table.Rows.Add(values);
                }
                result.Tables.Add(table);
            } while (reader.NextResult());
            return result;
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
