// A stand-in for Office's shared object model (Microsoft.Office.Core), part of the stand-in for Excel:
// a workbook's custom document properties (docProps/custom.xml) and the add-ins registered with Excel.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Core
{
  public class DocumentProperties : IEnumerable
  {
    private static readonly XNamespace s_namespace
      = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";

    readonly XDocument m_document;

    internal DocumentProperties(XDocument document)
    {
      m_document = document;
    }

    public IEnumerator GetEnumerator()
    {
      IEnumerable<XElement> elements = m_document == null
        ? Enumerable.Empty<XElement>()
        : m_document.Root.Elements(s_namespace + "property");
      return elements.Select(element => new DocumentProperty(element)).ToList().GetEnumerator();
    }
  }

  public class DocumentProperty
  {
    readonly XElement m_element;

    internal DocumentProperty(XElement element)
    {
      m_element = element;
    }

    public string Name
    {
      get
      {
        return (string)m_element.Attribute("name");
      }
    }

    public void Delete()
    {
      m_element.Remove();
    }
  }

  public class COMAddIns : IEnumerable
  {
    readonly List<COMAddIn> m_addIns = new List<COMAddIn>();

    /// <summary>
    /// Registers an add-in with Excel, as its installer would; only tests call it.
    /// </summary>
    public COMAddIn Add(string progId, bool connect)
    {
      COMAddIn addIn = new COMAddIn { ProgId = progId, Connect = connect };
      m_addIns.Add(addIn);
      return addIn;
    }

    public IEnumerator GetEnumerator()
    {
      return m_addIns.GetEnumerator();
    }
  }

  public class COMAddIn
  {
    public string ProgId { get; internal set; }

    public bool Connect { get; set; }
  }
}
