using System.Data;
using MiniExcelLibs;

namespace DSExcel
{
    // The program's export library: writes a DataTable to an .xlsx workbook through MiniExcel.
    public class DSExcelClass
    {
        /// <summary>
        /// One sheet, the column names as the first row, one row per DataRow. A file already at
        /// fileName is replaced.
        /// </summary>
        public void ExportDataTableToExcel(DataTable dataTable, string fileName)
        {
            MiniExcel.SaveAs(fileName, dataTable, overwriteFile: true);
        }
    }
}
