using System;

namespace oracle.adf.client.windows.common.logging
{
  sealed class Logger
  {
    private static readonly Logger s_commonLogger = new Logger();

    internal static Logger CommonLogger
    {
      get
      {
        return s_commonLogger;
      }
    }

    bool m_consoleListenerEnabled = false;

    /// <summary>
    /// From now on logged errors are written to the console's error stream.
    /// </summary>
    internal void EnableConsoleListener()
    {
      m_consoleListenerEnabled = true;
    }

    internal void LogError(string message)
    {
      if (m_consoleListenerEnabled)
      {
        Console.Error.WriteLine(message);
      }
    }

    /// <summary>
    /// Logs the exception's message and, where it has one, its inner exception's, which tells the
    /// cause.
    /// </summary>
    internal void LogError(Exception ex)
    {
      LogError(ex.InnerException == null
                 ? ex.Message
                 : ex.Message + Environment.NewLine + ex.InnerException.Message);
    }
  }
}
