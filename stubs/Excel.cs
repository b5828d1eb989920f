// A stand-in for Excel's object model (Microsoft.Office.Interop.Excel): Excel is a host program that
// these machines lack. A workbook is a real .xlsx package held in memory; only its custom document
// properties are read and written, every other part is copied unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

using MSCore=Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
  public interface Application
  {
    bool DisplayAlerts { get; set; }
    bool Visible { get; set; }
    bool EnableEvents { get; set; }
    Workbooks Workbooks { get; }
    MSCore.COMAddIns COMAddIns { get; }
    void Quit();
  }

  public class ApplicationClass : Application
  {
    // The add-ins registered with Excel on this machine; their settings outlive a session.
    private static readonly MSCore.COMAddIns s_comAddIns = new MSCore.COMAddIns();

    public bool DisplayAlerts { get; set; } = true;
    public bool Visible { get; set; } = true;
    public bool EnableEvents { get; set; } = true;
    public Workbooks Workbooks { get; } = new Workbooks();

    public MSCore.COMAddIns COMAddIns
    {
      get
      {
        return s_comAddIns;
      }
    }

    public void Quit()
    {
      foreach (Workbook workbook in Workbooks.OpenWorkbooks.ToArray())
      {
        workbook.Close(false, Type.Missing, Type.Missing);
      }
    }
  }

  public class Workbooks
  {
    internal List<Workbook> OpenWorkbooks { get; } = new List<Workbook>();

    /// <summary>
    /// Opens the .xlsx package at Filename; a missing file or one that is no package throws. The
    /// file itself is never written, so ReadOnly changes nothing here.
    /// </summary>
    public Workbook Open(string Filename, object UpdateLinks, object ReadOnly)
    {
      Workbook workbook = new Workbook(this, File.ReadAllBytes(Filename));
      OpenWorkbooks.Add(workbook);
      return workbook;
    }
  }

  public class Workbook
  {
    private const string CustomPropertiesPart = "docProps/custom.xml";

    readonly Workbooks m_workbooks;
    readonly byte[] m_package;
    readonly XDocument m_customProperties;

    internal Workbook(Workbooks workbooks, byte[] package)
    {
      m_workbooks = workbooks;
      m_package = package;
      using (ZipArchive archive = new ZipArchive(new MemoryStream(package), ZipArchiveMode.Read))
      {
        ZipArchiveEntry entry = archive.GetEntry(CustomPropertiesPart);
        if (entry != null)
        {
          using (Stream stream = entry.Open())
          {
            m_customProperties = XDocument.Load(stream);
          }
        }
      }
    }

    public object CustomDocumentProperties
    {
      get
      {
        return new MSCore.DocumentProperties(m_customProperties);
      }
    }

    /// <summary>
    /// Writes the package to Filename, overwriting it, with the custom properties as they stand now.
    /// </summary>
    public void SaveCopyAs(object Filename)
    {
      using (ZipArchive source = new ZipArchive(new MemoryStream(m_package), ZipArchiveMode.Read))
      using (ZipArchive copy = new ZipArchive(File.Create((string)Filename), ZipArchiveMode.Create))
      {
        foreach (ZipArchiveEntry entry in source.Entries)
        {
          using (Stream to = copy.CreateEntry(entry.FullName).Open())
          {
            if (entry.FullName == CustomPropertiesPart)
            {
              m_customProperties.Save(to, SaveOptions.DisableFormatting);
            }
            else
            {
              using (Stream from = entry.Open())
              {
                from.CopyTo(to);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Closes the workbook; changes are discarded, since the source file is never written.
    /// </summary>
    public void Close(object SaveChanges, object Filename, object RouteWorkbook)
    {
      m_workbooks.OpenWorkbooks.Remove(this);
    }
  }
}
