/*
 * Runs the publish tool's entry point in this process with the console captured, against small
 * .xlsx packages built in a temporary folder, then checks the exit code, the printed text and the
 * published package. Add-ins registered on any ApplicationClass go into one static list, so a test
 * can set them before the run and read them afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using Xunit;

using MSCore=Microsoft.Office.Core;
using MSExcel=Microsoft.Office.Interop.Excel;

// Main writes to the process's console, which the tests capture one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace oracle.adf.client.windows.excel.tools.publish.tests
{
  public class PublishToolTests : IDisposable
  {
    private const string StartupInfo = "AdfdiWorkbookStartupInfo";
    private const string Designtime = "AdfdiDesigntime.";
    private const string CustomPart = "docProps/custom.xml";

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty folder, which
    /// Dispose deletes with everything in it.
    /// </summary>
    private readonly string m_folder = Directory.CreateTempSubdirectory().FullName;

    public void Dispose()
    {
      Directory.Delete(m_folder, true);
    }

    /// <summary>
    /// Runs the tool's own Main, as a user would start it, and gives back its exit code and what it
    /// printed to the console.
    /// </summary>
    private static int Run(out string printed, params string[] args)
    {
      // Out and Error go to one writer, so an error line and the usage after it are captured in
      // the order they were printed.
      TextWriter output = Console.Out, error = Console.Error;
      StringWriter console = new StringWriter();
      Console.SetOut(console);
      Console.SetError(console);
      try
      {
        // Main takes the whole string array as its one parameter, so it is wrapped in an object
        // array; the cast expects Main to return an int.
        return (int)Assembly.Load("PublishTool").EntryPoint.Invoke(null, new object[] { args });
      }
      finally
      {
        // Restoring the streams in finally keeps later tests from writing into this writer even
        // when Main throws, and printed is set on every path.
        Console.SetOut(output);
        Console.SetError(error);
        printed = console.ToString();
      }
    }

    /// <summary>
    /// Writes a small .xlsx package with one sheet and the given custom document properties.
    /// </summary>
    private string MakeWorkbook(string name, params string[] propertyNames)
    {
      string path = Path.Combine(m_folder, name);
      XNamespace custom = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
      XNamespace vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
      using (ZipArchive package = ZipFile.Open(path, ZipArchiveMode.Create))
      {
        using (StreamWriter sheet = new StreamWriter(package.CreateEntry("xl/worksheets/sheet1.xml").Open()))
        {
          sheet.Write("<worksheet><sheetData><row r=\"1\"><c r=\"A1\"><v>42</v></c></row></sheetData></worksheet>");
        }
        using (Stream properties = package.CreateEntry(CustomPart).Open())
        {
          // Each property gets a pid counted from 2 (the first name gets 2, the second 3) and a
          // string value "value of" plus its name, which the publish test compares afterwards.
          new XElement(custom + "Properties", new XAttribute(XNamespace.Xmlns + "vt", vt),
                       propertyNames.Select((property, i) =>
                         new XElement(custom + "property", new XAttribute("pid", i + 2),
                                      new XAttribute("name", property),
                                      new XElement(vt + "lpwstr", "value of " + property)))).Save(properties);
        }
      }
      return path;
    }

    private static string UsageOf(string printed)
    {
      Assert.Contains("Oracle ADF 11g Desktop Integration", printed);
      Assert.Contains("11.1.1.4.0 (3291)", printed);
      Assert.Contains("Copyright (C) 1997, 2011", printed);
      Assert.Contains("-workbook", printed);
      return printed;
    }

    [Theory]
    [InlineData("-HELP -w in.xlsx")]
    [InlineData("-h -o out.xlsx")]
    [InlineData("")]
    public void HelpPrintsTheUsage(string args)
    {
      // RemoveEmptyEntries turns the empty case into no arguments at all; help and no arguments
      // both exit with 1 and print no ADFDI- error.
      Assert.Equal(1, Run(out string printed, args.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
      UsageOf(printed);
      Assert.DoesNotContain("ADFDI-", printed);
    }

    [Theory]
    [InlineData("-w a.xlsx -o b.xlsx -x c", "ADFDI-06003: Incorrect number of parameters -x c  are specified.")]
    [InlineData("-w a.xlsx -x b.xlsx", "ADFDI-06002: Could not execute arguments")]
    [InlineData("-w a.xlsx -o", "ADFDI-06002: Could not execute arguments")]
    public void BadArgumentsAreLoggedBeforeTheUsage(string args, string error)
    {
      // The error line must open the output, with the usage printed after it.
      Assert.Equal(1, Run(out string printed, args.Split(' ')));
      Assert.StartsWith(error, UsageOf(printed));
    }

    [Theory]
    [InlineData("-workbook", "-OUT")]
    [InlineData("-W", "-o")]
    public void PublishStripsOnlyTheDesigntimeProperties(string workbookSwitch, string outSwitch)
    {
      // Of the four properties, the two with the designtime prefix are expected to go, leaving the
      // startup info and Owner in their original order.
      string source = MakeWorkbook("in.xlsx", StartupInfo, Designtime + "Bindings", "Owner", Designtime + "Components");
      byte[] sourceBytes = File.ReadAllBytes(source);
      string published = Path.Combine(m_folder, "out.xlsx");

      // The two cases mix long and short switches in different letter case.
      Assert.Equal(0, Run(out string printed, workbookSwitch, source, outSwitch, published));

      Assert.Equal("", printed);
      // Publishing must leave the source file byte for byte as it was.
      Assert.Equal(sourceBytes, File.ReadAllBytes(source));
      using (ZipArchive before = ZipFile.OpenRead(source))
      using (ZipArchive after = ZipFile.OpenRead(published))
      {
        // The published package keeps the same parts in the same order, and the sheet part is
        // copied unchanged.
        Assert.Equal(before.Entries.Select(entry => entry.FullName), after.Entries.Select(entry => entry.FullName));
        Assert.Equal(Read(before, "xl/worksheets/sheet1.xml"), Read(after, "xl/worksheets/sheet1.xml"));
        XElement properties = XElement.Load(after.GetEntry(CustomPart).Open());
        Assert.Equal(new[] { StartupInfo + "=value of " + StartupInfo, "Owner=value of Owner" },
                     properties.Elements().Select(property => property.Attribute("name").Value + "=" + property.Value));
      }
    }

    private static byte[] Read(ZipArchive package, string part)
    {
      MemoryStream bytes = new MemoryStream();
      package.GetEntry(part).Open().CopyTo(bytes);
      return bytes.ToArray();
    }

    [Fact]
    public void AWorkbookWithoutTheStartupInfoIsNotPublished()
    {
      string source = MakeWorkbook("plain.xlsx", Designtime + "Bindings", "Owner");
      string published = Path.Combine(m_folder, "out.xlsx");

      // Without the startup info property the tool exits with 1 before writing anything.
      Assert.Equal(1, Run(out string printed, "-w", source, "-o", published));

      Assert.StartsWith("ADFDI-06000: The specified file " + source + " is not an ADFdi workbook.", printed);
      Assert.False(File.Exists(published));
    }

    [Theory]
    [InlineData("missing.xlsx", "out.xlsx", "Could not find file")]
    [InlineData("in.xlsx", "no folder/out.xlsx", "Could not find a part of the path")]
    public void AnUnexpectedFailureNamesTheSourceAndTheCause(string sourceName, string publishedName, string cause)
    {
      // The source is written in both cases, so in the second one only the missing output folder
      // can fail.
      MakeWorkbook("in.xlsx", StartupInfo);
      string source = Path.Combine(m_folder, sourceName);

      Assert.Equal(1, Run(out string printed, "-w", source, "-o", Path.Combine(m_folder, publishedName)));

      Assert.StartsWith("ADFDI-06001: An unexpected error occurred while publishing the ADFdi Workbook ('" + source + "').",
                        printed);
      // The cause comes from the exception text of the failed file access.
      Assert.Contains(cause, printed);
    }

    [Fact]
    public void OnlyTheAddinsThatThePublishSwitchedOffAreSwitchedBackOn()
    {
      MSExcel.Application excel = new MSExcel.ApplicationClass();
      // The prog ids differ in letter case; the designer starts connected and the runtime
      // disconnected.
      MSCore.COMAddIn designer = excel.COMAddIns.Add("adfdi-excel-addin", true);
      MSCore.COMAddIn runtime = excel.COMAddIns.Add("ADFDI-EXCEL-ADDIN-RUNTIME", false);
      string source = MakeWorkbook("in.xlsx", StartupInfo);

      Assert.Equal(0, Run(out string printed, "-w", source, "-o", Path.Combine(m_folder, "out.xlsx")));

      // The designer is connected again after the run, while the runtime, which was already off,
      // stays off.
      Assert.True(designer.Connect);
      Assert.False(runtime.Connect);
    }
  }
}
