/*
 * Keeps the Excel application a run works in; the static Current slot starts null and holds
 * whatever context a caller last set, while each context keeps its application fixed from
 * construction.
 */
using MSExcel=Microsoft.Office.Interop.Excel;

namespace oracle.adf.client.windows.excel.common
{
  /// <summary>
  /// The Excel application that the current run works in.
  /// </summary>
  sealed class ClientContext
  {
    internal ClientContext(MSExcel.Application application)
    {
      m_application = application;
    }

    readonly MSExcel.Application m_application;
    internal MSExcel.Application Application
    {
      get
      {
        return m_application;
      }
    }

    static ClientContext s_current = null;
    internal static ClientContext Current
    {
      get
      {
        return s_current;
      }
      set
      {
        s_current = value;
      }
    }
  }
}
