using System;

namespace oracle.adf.client.windows.common
{
  /// <summary>
  /// An error with a code; its message is the code, ": " and the text formatted with its arguments.
  /// </summary>
  public class XmrException : Exception
  {
    public XmrException(string code, string text, Exception inner, params object[] args)
      : base(code + ": " + StringHelper.SafeFormat(text, args), inner)
    {
    }
  }
}
