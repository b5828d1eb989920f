using System;

namespace oracle.adf.client.windows.common
{
  static class StringHelper
  {
    /// <summary>
    /// Formats as string.Format does, but gives the format back unchanged when it does not fit its
    /// arguments.
    /// </summary>
    internal static string SafeFormat(string format, params object[] args)
    {
      try
      {
        return string.Format(format, args);
      }
      catch (FormatException)
      {
        return format;
      }
    }
  }
}
