/*
 * Turns a text script into rendered text by expanding foreach…endforeach blocks against rows of
 * tables held in a DataSet, and stores the script definition as XML. BindData fills mainds before
 * Render runs. Render copies ordinary lines unchanged and hands each complete block to RunForEach,
 * which writes into the same output builder, so the expanded lines land where the block stood. The
 * result goes to ChartInfo.RenderedScript. Load and Save exchange a ChartDefinition-rooted
 * document holding the JsChartInfo element, while Load<T> and SaveAsStream<T> serialize the whole
 * object.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using Cymevio.Common.Serialization;
using Cymevio.Common.Util;

using System.Xml;
using System.Xml.Linq;
using System.Data;

namespace Cymevio.ChartEx.Core
{
  public class JsChart : BaseChartData
  {
    public JsChart()
    {

    }
    private JsChartInfo _webChartInfo = new JsChartInfo();

    public JsChartInfo ChartInfo
    {
      get { return _webChartInfo; }
      set { _webChartInfo = value; }
    }


    [System.Xml.Serialization.XmlIgnore]
    public DataSet mainds = new DataSet();


    /// <summary>
    /// A table already owned by a DataSet cannot be added to another, so its owning DataSet
    /// replaces mainds, dropping tables added earlier. A free table is added to the current mainds,
    /// where a repeated table name makes Tables.Add throw.
    /// </summary>
    public void BindData(DataTable data)
    {
      if (data.DataSet != null)
      {
        mainds = data.DataSet;
        return;
      }
      mainds.Tables.Add(data);

    }

    /// <summary>
    /// Whitespace is stripped only for the keyword tests, so "  for each {x.T}" also opens a block,
    /// while the original line is what gets buffered. A block ends at a line starting with
    /// endforeach. A block still open at the end of the script is never expanded, and its lines are
    /// left out of RenderedScript.
    /// </summary>
    public void Render(bool showProgress)
    {
      var lines = Regex.Split(ChartInfo.Script, "\r\n|\r|\n");

      StringBuilder sb_norObjCode = new StringBuilder();
      bool isForEachStarted = false;
      StringBuilder sb_forObjCode = new StringBuilder();


      foreach (var line in lines)
      {
        var clearLine = Regex.Replace(line, @"\s", "");
        if (!isForEachStarted)
        {
          isForEachStarted = clearLine.StartsWith("foreach", StringComparison.OrdinalIgnoreCase);
        }

        if (isForEachStarted)
        {
          sb_forObjCode.AppendLine(line);

          if (clearLine.StartsWith("endforeach", StringComparison.OrdinalIgnoreCase))
          {
            isForEachStarted = false;
            RunForEach(sb_forObjCode.ToString(), sb_norObjCode);
            sb_forObjCode.Clear();
          }
        }
        else
        {
          sb_norObjCode.AppendLine(line);
        }
      }

      ChartInfo.RenderedScript = sb_norObjCode.ToString();

    }

    /// <summary>
    /// The opening line names the table as the last dot-separated part of what StringUtil.Substring
    /// returns for the braces, so "data.Sales" selects mainds.Tables["Sales"]. Any other line whose
    /// StringUtil.Split result has names is written once per row, with each [Name] replaced by that
    /// row's value and commas turned into dots (3,5 becomes 3.5). Lines with no names are not
    /// written. Output is grouped per template line: lines A and B over rows r1, r2 give A(r1),
    /// A(r2), B(r1), B(r2).
    /// </summary>
    private void RunForEach(string forCode, StringBuilder sbCode)
    {
      var lines = Regex.Split(forCode, "\r\n|\r|\n");

      DataTable ds;

      string ds_Name = string.Empty;


      foreach (var line in lines)
      {
        var clearLine = Regex.Replace(line, @"\s", "");
        if (clearLine.StartsWith("ForEach", StringComparison.OrdinalIgnoreCase))
        {
          var start = StringUtil.Substring(clearLine, '{', '}');
          var arr = start.Split('.');
          if (arr.Length > 0)
            ds_Name = arr[arr.Length - 1];



        }
        else
        {

          string[] foundResults = StringUtil.Split(clearLine, '[', ']');
          ds = mainds.Tables[ds_Name];
          if (foundResults.Length > 0)
          {
            foreach (DataRow row in ds.Rows)
            {
              string rline = line;
              foreach (var match in foundResults)
              {
                string find = "[" + match + "]";
                string val = row[match].ToString();
                val = val.Replace(',', '.');
                rline = rline.Replace(find, val);
              }
              sbCode.AppendLine(rline);
            }

          }


        }
      }
    }


    /// <summary>
    /// An empty stream yields a fresh T from its parameterless constructor instead of a
    /// deserialization error.
    /// </summary>
    public static T Load<T>(Stream ms)
    {
      if (ms.Length == 0)
        return Activator.CreateInstance<T>();

      return SerializationUtility.DeserializeXml<T>(ms);
    }

    /// <summary>
    /// this is cast to T, so T must be a type this object converts to. The returned stream is
    /// rewound for reading.
    /// </summary>
    public Stream SaveAsStream<T>()
    {
      MemoryStream stream = new MemoryStream();
      SerializationUtility.SerializeXml<T>((T)(object)this, stream);
      stream.Position = 0;
      return stream;

    }


    /// <summary>
    /// Only the first JsChartInfo element, at any depth, replaces ChartInfo; without one, ChartInfo
    /// stays as it was. The stream must be seekable and is rewound afterwards.
    /// </summary>
    public void Load(Stream stream)
    {
      stream.Position = 0;
      XmlDocument doc = new XmlDocument();
      doc.Load(stream);
      var chartDefNodes = doc.GetElementsByTagName("JsChartInfo");
      foreach (XmlNode node in chartDefNodes)
      {
        using (StringReader sr = new StringReader(node.OuterXml))
        {
          using (XmlReader reader = XmlReader.Create(sr))
          {
            ChartInfo = SerializationUtility.DeserializeXml<JsChartInfo>(reader);
          }
          break;
        }
      }

      stream.Position = 0;
    }


    string chartRootNode = "ChartDefinition";
    /// <summary>
    /// Writes the layout Load reads back: a ChartDefinition root wrapping the serialized ChartInfo.
    /// </summary>
    public void Save(Stream stream)
    {
      stream.Position = 0;

      XElement charts = new XElement(chartRootNode);

      MemoryStream msdef = new MemoryStream();
      SerializationUtility.SerializeXml<JsChartInfo>(ChartInfo, msdef);
      msdef.Position = 0;
      XElement chartDefinition = XElement.Load(msdef);
      charts.Add(chartDefinition);

      charts.Save(stream);
      stream.Position = 0;

    }

  }

}
