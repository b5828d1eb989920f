using System;

using oracle.adf.client.windows.common;
using oracle.adf.client.windows.common.logging;
using oracle.adf.client.windows.excel.common;
using oracle.adf.client.windows.excel.common.util;
using oracle.adf.client.windows.excel.designtime;
using oracle.adf.client.windows.excel.tools.publish.res;

using MSExcel=Microsoft.Office.Interop.Excel;

namespace oracle.adf.client.windows.excel.tools.publish
{
  /// <summary>
  /// Exit code is 0 only when publishing finishes; bad arguments, help, or any exception all return
  /// 1.
  /// </summary>
  static class UIController
  {
    private const int Failure = 1;
    private const int Success = 0;
    private const int MaxNumberOfArgs = 4;
    private const string FullHelpArg = "-help";
    private const string ShortHelpArg = "-h";
    static int Main(string[] args)
    {
      try
      {
        // create a container 'InputCollector' that will be used to store the arguments passed to the Command Line (CL)  
        InputCollector collector = new InputCollector();
        EnableLoggingToConsole();
        // Logging goes to the console before parsing so argument errors reach the user.
        bool isArgumentsParsedSuccessfully = ParseAndStoreCommandArguments(args, collector);

        if (isArgumentsParsedSuccessfully)
        {
            WorkbookPublisher publisher = new WorkbookPublisher();
            publisher.PublishWorkbook(collector.InputWorkbook,
                                      collector.OutputWorkbook);
            return Success;
        }
        else // Invalidate input OR FullHelp
        {
            DisplayUsage();
            return Failure;
        }

      }
      catch (PublishToolErrors.WorkbookNotEnabledException ex)
      {
        Logger.CommonLogger.LogError(ex);
        return Failure;
      }
      catch (Exception ex)
      {
        Logger.CommonLogger.LogError(ex);
        return Failure;
      }
    }



    #region Private Methods

    /// <summary>

    /// Parses and Stores valid input arguments.  

    /// </summary>

    /// <param name="args"></param>

    /// <param name="collector"></param>

    /// <returns>true only if both the input and the output workbook were given</returns>

    private static bool ParseAndStoreCommandArguments(string[] args, InputCollector collector)

    {      
      // Get total number of arguments passed

      int numOfArgs = args.Length;

    

      // If invalid number of Args then simply show Usage and exit
      if (ReportIfExtraArgs(args, MaxNumberOfArgs))         
      {  
        return false;
      }

      // If no args or the first argument is a help switch then invoke Help and exit
      if (numOfArgs < 2 ||
          args[0].Equals(FullHelpArg, StringComparison.OrdinalIgnoreCase) ||
          args[0].Equals(ShortHelpArg, StringComparison.OrdinalIgnoreCase) )
      {
        return false;
      }

      // Loop through all command arguments, store valid inputs, and return true if everything was good

      // else return false after logging an appropriate error message.        

      for (int i = 0; i < numOfArgs; i++)

      {       

        // Get the next command argument  

        string argument = args[i];

        // Increment i and ensure we have a valid arg value before storing             
        i++;
        // A trailing switch with no value is dropped, which leaves its path null so validation
        // fails.
        if (i < numOfArgs)
        {
          // Check for a switch 
          if (argument.Equals("-workbook", StringComparison.OrdinalIgnoreCase) ||
              argument.Equals("-w", StringComparison.OrdinalIgnoreCase))
          {
            collector.InputWorkbook = args[i];
          }
          else if (argument.Equals("-out", StringComparison.OrdinalIgnoreCase) ||
                   argument.Equals("-o", StringComparison.OrdinalIgnoreCase))
          {                      
            collector.OutputWorkbook = args[i];
          }
        }
      }

      // Reached only when the count was 2 to 4, so at most two pairs were read.
      if (!collector.IsInputValid())
      {
          Logger.CommonLogger.LogError(PublishToolErrors.ErrorArgumentsParsingFailure.Message);
          return false;
      }

      return true;
    }


    private static void DisplayUsage()
    {
      Console.WriteLine();

      string usage
        = StringHelper.SafeFormat(PublishToolResources.PublishToolUsage,
                        "Oracle ADF 11g Desktop Integration",
                        "11.1.1.4.0 (3291)",
                        GetCopyright());

      Console.Write(usage);

      Console.WriteLine();
    }


    /// <summary>
    /// Returns true when there are too many arguments, logging every argument past the maximum,
    /// separated by spaces.
    /// </summary>
    private static bool ReportIfExtraArgs(string[] args, int maxNumberOfArgs)
    {
      if (maxNumberOfArgs < args.Length)
      {
        string error = "";
        // if number of arg is invalid then show the extra args in error message        
        while (maxNumberOfArgs < args.Length)
        {
          // maxNumberOfArgs is a by-value copy, so advancing it here does not change the caller's
          // constant.
          error += args[maxNumberOfArgs++] + " ";
        }

        Logger.CommonLogger.LogError(PublishToolErrors.ErrorArgumentsNumberInvalid.GetMessage(error));
        return true;
      }
      return false;
    }

    private static void EnableLoggingToConsole()
    {
      Logger.CommonLogger.EnableConsoleListener();
    }

    private static string GetCopyright()
    {
        // 'copyright' symbol is not supported on Console if console runs on 
        // some specific encoding settings  
        return "Copyright © 1997, 2011, Oracle and/or its affiliates. All rights reserved.".Replace("©","(C)");
    }

    #endregion Private Method

  }
}
