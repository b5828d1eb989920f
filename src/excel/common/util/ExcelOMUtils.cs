/*
 * Opens a workbook through the application's Workbooks collection, passing the read-only flag
 * through and leaving link updating at its default.
 */
using System;

using MSExcel=Microsoft.Office.Interop.Excel;

namespace oracle.adf.client.windows.excel.common.util
{
  static class ExcelOMUtils
  {
    internal static MSExcel.Workbook OpenWorkbook(MSExcel.Application application, string path, bool readOnly)
    {
      return application.Workbooks.Open(path, Type.Missing, readOnly);
    }
  }
}
