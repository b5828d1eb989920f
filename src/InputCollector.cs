/*
 * Holds the input and output workbook paths taken from command-line switches, and reports whether
 * both have been given.
 */
namespace oracle.adf.client.windows.excel.tools.publish
{
  class InputCollector
  {
    /// <summary>
    /// True once both paths are set to any non-null value; their contents are not checked.
    /// </summary>
    internal bool IsInputValid()
    {
      return InputWorkbook!= null &&
        OutputWorkbook != null;
    }
    string m_inputWorkbookName = null;
    internal string InputWorkbook
    {
      get
      {
        return m_inputWorkbookName;
      }
      set
      {
        m_inputWorkbookName = value;
      }
    }

    string m_outputWorkbookName = null;
    internal string OutputWorkbook
    {
      get
      {
        return m_outputWorkbookName;
      }
      set
      {
        m_outputWorkbookName = value;
      }
    }
  }
}
