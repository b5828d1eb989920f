using System;
using System.Collections.Generic;

using MSCore=Microsoft.Office.Core;
using MSExcel=Microsoft.Office.Interop.Excel;

namespace oracle.adf.client.windows.excel.designtime
{
  /// <summary>
  /// Writes the published copy of a workbook: the workbook without its designtime metadata.
  /// </summary>
  sealed class PublishHelper
  {
    /// <summary>
    /// Every custom document property whose name starts with this prefix is designtime metadata.
    /// </summary>
    internal const string DesigntimePropertyPrefix = "AdfdiDesigntime.";

    internal PublishHelper(MSExcel.Workbook workbook, string publishedWorkbookFilepath)
    {
      m_workbook = workbook;
      m_publishedWorkbookFilepath = publishedWorkbookFilepath;
    }

    readonly MSExcel.Workbook m_workbook;
    readonly string m_publishedWorkbookFilepath;

    /// <summary>
    /// Deletes the designtime properties from the open workbook and saves it to the published path;
    /// the source file is left as it was.
    /// </summary>
    internal void Publish()
    {
      // Collected first, since deleting while enumerating Excel's collection skips properties.
      List<MSCore.DocumentProperty> designtimeProperties = new List<MSCore.DocumentProperty>();
      foreach (MSCore.DocumentProperty property in (MSCore.DocumentProperties)m_workbook.CustomDocumentProperties)
      {
        if (property.Name.StartsWith(DesigntimePropertyPrefix, StringComparison.OrdinalIgnoreCase))
        {
          designtimeProperties.Add(property);
        }
      }
      foreach (MSCore.DocumentProperty property in designtimeProperties)
      {
        property.Delete();
      }

      m_workbook.SaveCopyAs(m_publishedWorkbookFilepath);
    }
  }
}
