#pragma warning disable 1591

namespace oracle.adf.client.windows.excel.tools.publish.res
{
    public static class PublishToolErrors
    {
        
        /// <summary>
        ///   Looks up a localized string similar to The specified file {0} is not an ADFdi workbook. Only ADFdi workbooks can be published. See log file for details..
        /// </summary>
		public sealed class WorkbookNotEnabledException : oracle.adf.client.windows.common.XmrException
        {
            internal const string Code = "ADFDI-06000";
            internal const string Key = "ErrorWorkbookNotEnabled";

            public WorkbookNotEnabledException(params object[] args) : this(null, args) { }
            public WorkbookNotEnabledException(System.Exception inner, params object[] args) : base(Code, Text, inner, args) { }
            internal static string Text { get { return PublishToolErrorResources.ErrorWorkbookNotEnabled;  } }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred while publishing the ADFdi Workbook (&apos;{0}&apos;). See log file for details..
        /// </summary>
		public sealed class UnexpectedPublishException : oracle.adf.client.windows.common.XmrException
        {
            internal const string Code = "ADFDI-06001";
            internal const string Key = "ErrorUnexpectedPublish";

            public UnexpectedPublishException(params object[] args) : this(null, args) { }
            public UnexpectedPublishException(System.Exception inner, params object[] args) : base(Code, Text, inner, args) { }
            internal static string Text { get { return PublishToolErrorResources.ErrorUnexpectedPublish;  } }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not execute arguments.
        /// </summary>
        internal static class ErrorArgumentsParsingFailure
        {
            internal const string Code = "ADFDI-06002";
            internal const string Key = "ErrorArgumentsParsingFailure";

            internal static string Text { get { return PublishToolErrorResources.ErrorArgumentsParsingFailure;  } }
            internal static string Message { get { return Code + ": " + Text; } }

        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect number of parameters {0} are specified..
        /// </summary>
        internal static class ErrorArgumentsNumberInvalid
        {
            internal const string Code = "ADFDI-06003";
            internal const string Key = "ErrorArgumentsNumberInvalid";

            internal static string Text { get { return PublishToolErrorResources.ErrorArgumentsNumberInvalid;  } }
            internal static string GetMessage(params object[] args) { return Code + ": " + oracle.adf.client.windows.common.StringHelper.SafeFormat(Text, args); }
        }
    }
}
