/*
 * Publishes an ADFdi workbook through a private, hidden Excel instance: the file is opened,
 * checked to be ADFdi-enabled, then passed with the target path to PublishHelper. The ADFdi COM
 * add-ins are disconnected first, two flags record which ones were, and cleanup reconnects just
 * those before quitting Excel. A non-ADFdi workbook raises WorkbookNotEnabledException unchanged,
 * and any other failure becomes UnexpectedPublishException carrying the source path.
 */
using System;


using oracle.adf.client.windows.common;
using oracle.adf.client.windows.excel.common;
using oracle.adf.client.windows.excel.common.util;
using oracle.adf.client.windows.excel.common.workbook;
using oracle.adf.client.windows.excel.designtime;
using oracle.adf.client.windows.excel.tools.publish.res;

using MSCore=Microsoft.Office.Core;
using MSExcel=Microsoft.Office.Interop.Excel;


namespace oracle.adf.client.windows.excel.tools.publish
{
  /// <summary>
  /// Provides a simple interface for publishing an ADFdi workbook*.
  /// </summary>
  /// <remarks>
  /// *NOTE: The published workbook is not intended to be viewed/interacted with by the designer user,
  /// because this type of workbook is completely stripped of all ADF Binding/ADFdi designtime metadata
  /// and any other ADFdi specific changes. It can only be interacted with by the runtime add-in.
  /// </remarks>
  sealed class WorkbookPublisher
  {   
    internal void PublishWorkbook(string sourceWorkbookFilepath,
                                  string publishedWorkbookFilepath)
    {
      MSExcel.Workbook workbook = null;
      MSExcel.Application application = null;

      try
      {
           application = new MSExcel.ApplicationClass();
                                  
           // Excel runs unseen and unattended here, so prompts, the window and workbook event
           // handlers are switched off before anything is opened.
           application.DisplayAlerts = false;
           application.Visible = false;
           application.EnableEvents = false;

           // Must come after the application exists and before the workbook opens; it sets the
           // flags that EnableAdfdiAddins reads during cleanup.
           DisableAdfdiAddins(application);

           ClientContext.Current = new ClientContext(application);

           workbook = ExcelOMUtils.OpenWorkbook(application, sourceWorkbookFilepath, true);

           // Checked before PublishHelper is built, so a non-ADFdi file is rejected without any
           // publishing work.
           if (!WorkbookStartupInfo.IsAdfdiEnabledWorkbook(workbook))
           {
               throw new PublishToolErrors.WorkbookNotEnabledException(sourceWorkbookFilepath,
                                                                       "Oracle ADF 11g Desktop Integration");
           }

           PublishHelper publishHelper = new PublishHelper(workbook, publishedWorkbookFilepath);

           publishHelper.Publish();
        
      }
      catch (PublishToolErrors.WorkbookNotEnabledException)
      {
          // Rethrown as is; without this clause the general catch below would wrap the not-enabled
          // error thrown above into UnexpectedPublishException.
          throw;
      }
      catch (Exception e)
      {
        throw new PublishToolErrors.UnexpectedPublishException(e, sourceWorkbookFilepath);
      }
      finally
      {
              // We need to close, release, and remove our private Excel.Application instance (i.e. kill the Excel process).
         if (workbook!=null)
         {
            // Closes without saving pending changes to the workbook.
            workbook.Close(false, Type.Missing, Type.Missing);
            workbook = null;
         }
         if (application!=null)
         {
           // Add-ins are reconnected before Quit, while the application is still usable; this runs
           // only if the Excel instance was created.
           EnableAdfdiAddins(application);

           application.Quit();
           application = null;
         }
      }
    }

    /// <summary>
    /// Reconnects a ProgId's add-in only if DisableAdfdiAddins disconnected it and it is still
    /// disconnected, so add-ins that were already off stay off.
    /// </summary>
    private void EnableAdfdiAddins(MSExcel.Application application)
    {
      foreach (MSCore.COMAddIn addIn in application.COMAddIns)
      {
        if (addIn.ProgId.Equals("adfdi-excel-addin", StringComparison.OrdinalIgnoreCase) &&
            !addIn.Connect &&
            DesignerAddinDisabled)
        {
          addIn.Connect = true;
        }

        if (addIn.ProgId.Equals("adfdi-excel-addin-runtime", StringComparison.OrdinalIgnoreCase) &&
            !addIn.Connect &&
            RuntimeAddinDisabled)
        {
          addIn.Connect = true;
        }
      }
    }

    /// <summary>
    /// For example, with the designer add-in connected and the runtime add-in not, only
    /// DesignerAddinDisabled becomes true.
    /// </summary>
    private void DisableAdfdiAddins(MSExcel.Application application)
    {
      foreach (MSCore.COMAddIn addIn in application.COMAddIns)
      {
        if (addIn.ProgId.Equals("adfdi-excel-addin", StringComparison.OrdinalIgnoreCase) &&
            addIn.Connect)
        {
          addIn.Connect = false;
          DesignerAddinDisabled = true;
        }

        if (addIn.ProgId.Equals("adfdi-excel-addin-runtime", StringComparison.OrdinalIgnoreCase) &&
            addIn.Connect)
        {
          addIn.Connect = false;
          RuntimeAddinDisabled = true;
        }
      }
    }

    bool m_designerAddinDisabled = false;

    private bool DesignerAddinDisabled
    {
      get
      {
        return m_designerAddinDisabled;
      }
      set
      {
        m_designerAddinDisabled = value;
      }
    }

    bool m_runtimeAddinDisabled = false;

    private bool RuntimeAddinDisabled
    {
      get
      {
        return m_runtimeAddinDisabled;
      }
      set
      {
        m_runtimeAddinDisabled = value;
      }
    }   
  }
}
