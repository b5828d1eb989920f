using System;

using MSCore=Microsoft.Office.Core;
using MSExcel=Microsoft.Office.Interop.Excel;

namespace oracle.adf.client.windows.excel.common.workbook
{
  static class WorkbookStartupInfo
  {
    /// <summary>
    /// The custom document property that marks an enabled workbook; the runtime reads it, so
    /// publishing keeps it.
    /// </summary>
    internal const string PropertyName = "AdfdiWorkbookStartupInfo";

    internal static bool IsAdfdiEnabledWorkbook(MSExcel.Workbook workbook)
    {
      foreach (MSCore.DocumentProperty property in (MSCore.DocumentProperties)workbook.CustomDocumentProperties)
      {
        if (property.Name.Equals(PropertyName, StringComparison.OrdinalIgnoreCase))
        {
          return true;
        }
      }
      return false;
    }
  }
}
