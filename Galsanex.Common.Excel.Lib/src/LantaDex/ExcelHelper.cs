/*
 * Loads the first worksheet of an xlsx package, given as a file path or as a byte array, into a
 * DataTable. It uses ExcelDataReader's OpenXML reader and can take the first row as column names.
 */
using System.IO;
using System.Data;
using Excel;

namespace LantaDex
{
    public class ExcelHelper
    {

        public static DataTable GetExcelFile(string FilePath, bool FirstRowContainsHeaders)
        {
            FileStream stream = System.IO.File.Open(FilePath, FileMode.Open, FileAccess.Read);
            IExcelDataReader reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
            #region PreReader
            // The sheet is read once and that result is discarded; the returned table comes from
            // the second AsDataSet call, which is made after the header flag is set.
            var initResult = reader.AsDataSet();
            reader.IsFirstRowAsColumnNames = FirstRowContainsHeaders;
            #endregion
            var result = reader.AsDataSet();
            reader.Close();
            // A workbook that yields no tables returns null rather than an empty DataTable.
            if (result.Tables == null || result.Tables.Count == 0) { return null; }
            return result.Tables[0];
        }

        public static DataTable GetExcelFile(byte[] FileData, bool FirstRowContainsHeaders)
        {
            MemoryStream stream = new MemoryStream(FileData);
            IExcelDataReader reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
            #region PreReader
            // Same two-pass read as the file-path overload, here over a MemoryStream wrapping the
            // caller's bytes.
            var initResult = reader.AsDataSet();
            reader.IsFirstRowAsColumnNames = FirstRowContainsHeaders;
            #endregion
            var result = reader.AsDataSet();
            reader.Close();
            if (result.Tables == null || result.Tables.Count == 0) { return null; }
            return result.Tables[0];
        }
    }
}
