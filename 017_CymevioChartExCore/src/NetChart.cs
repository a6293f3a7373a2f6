/*
 * Drives a Windows Forms chart control from a saved definition, a DataSet and optional
 * user-written C# code. Load splits one XML document into the control's own serialized layout and
 * a NetChartInfo definition. Save writes both back under a ChartDefinition root, leaving the data
 * points out. After BindData stores the DataSet, Render compiles the script when UsedCustomCode is
 * set and calls its BeforeRender by reflection, otherwise binds table columns to series, and then
 * restarts the live timer. For live charts, each timer tick pulls a fresh DataSet from
 * IChartDataService and appends time-stamped points inside a sliding window.
 */
using Cymevio.ChartEx.Core.Services;
using Cymevio.Common.Serialization;
using Cymevio.Common.Util;
using Microsoft.CSharp;

using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Data;
using System.Linq;

using System;
using System.Drawing;
using System.Reflection;

using Cymevio.ChartEx.Core.Properties;

using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace Cymevio.ChartEx.Core
{
  public class NetChart : BaseChartData
  {

    /// <summary>
    /// Passed to CSharpCodeProvider as the CompilerVersion option, selecting the compiler toolset
    /// used for the script.
    /// </summary>
    public const string compilerVersion = "v4.0";
    /// <summary>
    /// These three are set by _Compile after a successful build: the compiled assembly, an instance
    /// of the script's class, and that instance's type. _Invoke uses the type and instance to call
    /// BeforeRender.
    /// </summary>
    public Assembly assembly = null;
    public object chartInstance;
    public Type instanceType;


    /// <summary>
    /// Must be set, normally by Load, before Save, _AddData or a live tick runs, since those use it
    /// directly.
    /// </summary>
    private Chart _ChartCtrl;
    [System.Xml.Serialization.XmlIgnore]
    public Chart ChartCtrl
    {
      get { return _ChartCtrl; }
      set { _ChartCtrl = value; }
    }

    private NetChartInfo _chartInfo;
    public NetChartInfo ChartInfo
    {
      get { return _chartInfo; }
      set { _chartInfo = value; }
    }

    /// <summary>
    /// Data source for _AddData and the argument handed to script code; BindData sets it.
    /// </summary>
    public DataSet TheDataSet { get; set; }

    private int _CurrentHashCode = 0;

    [System.Xml.Serialization.XmlIgnore]
    public int CurrentHashCode
    {
      get { return _CurrentHashCode; }
      set { _CurrentHashCode = value; }
    }


    private bool _IsDirty = false;
    [System.Xml.Serialization.XmlIgnore]
    public bool IsDirty
    {
      get { return _IsDirty; }
      set { _IsDirty = value; }
    }

    string _chartDefinition = string.Empty;
    public string ChartDefinition
    {
      get { return _chartDefinition; }
      set { _chartDefinition = value; }
    }

    /// <summary>
    /// Name of the root element that Save wraps the definition and the control layout in.
    /// </summary>
    string chartRootNode = "ChartDefinition"; 


    public NetChart()
    {
      ChartInfo = new NetChartInfo();
    }

    public NetChart(bool newchart, string chartName)
    {
      ChartInfo = new NetChartInfo(newchart, chartName);
    }

    /// <summary>
    /// Both parts are found by tag name anywhere in the document, and only the first match of each
    /// is used; a null chartCtrl still loads the definition. Any failure is rethrown unless the
    /// stream is null or empty. In that case ChartInfo keeps the constructor's default and a blank
    /// item opens.
    /// </summary>
    public void Load(Chart chartCtrl, Stream stream)
    {
      ChartCtrl = chartCtrl;
      try
      {
        stream.Position = 0;
        XmlDocument doc = new XmlDocument();
        doc.Load(stream);
        var chartNodes = doc.GetElementsByTagName("Chart");
        foreach (XmlNode node in chartNodes)
        {
          using (StringReader sr = new StringReader(node.OuterXml))
          {
            using (XmlReader reader = XmlReader.Create(sr))
            {
              chartCtrl?.Serializer.Load(reader);
            }
            break;
          }
        }

        var chartDefNodes = doc.GetElementsByTagName("NetChartInfo");
        foreach (XmlNode node in chartDefNodes)
        {
          using (StringReader sr = new StringReader(node.OuterXml))
          {
            using (XmlReader reader = XmlReader.Create(sr))
            {
              //Deserializ the ChartDefinition Element
              ChartInfo = SerializationUtility.DeserializeXml<NetChartInfo>(reader);
            }
            break;
          }
        }

        stream.Position = 0;

        //Copy from container to the areas
        foreach (var area in ChartInfo.AreaContainer.ChartAreas)
        {
          ChartInfo.Areas.Add(area);
        }
        // Emptying the container keeps BindData, which repeats this copy, from adding the same
        // areas again.
        ChartInfo.AreaContainer.ChartAreas.Clear();


      }
      catch (Exception)
      {
        // A new chart item's empty stream still opens a blank chart.
        if (stream != null && stream.Length > 0)
          throw;
      }

      // Live charts start with an X axis from now to 30 minutes ahead, in OLE Automation date
      // numbers as DateTime axes expect. For example, loading at 10:00 shows 10:00 to 10:30 until
      // the first tick narrows the range. This needs a control with at least one chart area.
      if (ChartInfo.IsLiveChart)
      {
        minValue = DateTime.Now;
        maxValue = minValue.AddMinutes(30);
        ChartCtrl.ChartAreas[0].AxisX.Minimum = minValue.ToOADate();
        ChartCtrl.ChartAreas[0].AxisX.Maximum = maxValue.ToOADate();
        for (int i = 0; i < ChartCtrl.Series.Count; i++)
        {
          var serie = ChartCtrl.Series[i];
          if (serie != null)
          {
            serie.Color = Color.FromArgb(224, 64, 10);
            serie.ShadowOffset = 1;
            serie.XValueType = ChartValueType.DateTime;
          }


        }
      }


      // A freshly loaded chart counts as unmodified.
      IsDirty = false;
    }

    /// <summary>
    /// Returns the markup inside the element without its own tags, e.g.
    /// &lt;a&gt;&lt;b/&gt;&lt;/a&gt; gives &lt;b/&gt;.
    /// </summary>
    public static string InnerXML(XElement el)
    {
      XmlReader r = el.CreateReader();
      r.MoveToContent();
      return r.ReadInnerXml();
    }

    public void Save(Stream stream)
    {
      Save(stream, false);
    }

    /// <summary>
    /// Points are taken out of every series before the control serializes itself, so the saved
    /// layout carries no data. They are then put back into the series at the same index, in their
    /// original order. With render set, Render(false) follows, recompiling the script and rebinding
    /// TheDataSet.
    /// </summary>
    public void Save(Stream stream, bool render)
    {

      stream.Position = 0;
      XElement charts = new XElement(chartRootNode);

      //ChartDefinition Node
      MemoryStream msdef = new MemoryStream();
      SerializationUtility.SerializeXml<NetChartInfo>(ChartInfo, msdef);
      msdef.Position = 0;
      XElement chartDefinition = XElement.Load(msdef);
      charts.Add(chartDefinition);

      //Chart Node
      MemoryStream ms = new MemoryStream();

      var savedPoints = new List<DataPoint[]>();
      foreach (Series serie in ChartCtrl.Series)
      {
        savedPoints.Add(serie.Points.ToArray());
        serie.Points.Clear();
      }
      ChartCtrl.Serializer.Save(ms);
      for (int i = 0; i < savedPoints.Count; i++)
        foreach (var p in savedPoints[i])
          ChartCtrl.Series[i].Points.Add(p);


      ms.Position = 0;
      XElement viswizdoc = XElement.Load(ms);
      charts.Add(viswizdoc);

      charts.Save(stream);
      stream.Position = 0;

      if (render)
        Render(false);

    }

    /// <summary>
    /// Save rewinds the stream to 0, so the result reads from the start; the caller owns and
    /// disposes it.
    /// </summary>
    public MemoryStream SaveAsStream()
    {
      MemoryStream stream = new MemoryStream();
      Save(stream);
      return stream;

    }

    /// <summary>
    /// Order matters: _Compile must create the script instance before _Invoke can call it, and data
    /// is bound only after BeforeRender has run. Without a timer argument, a timer stored by an
    /// earlier call stays in use and is restarted.
    /// </summary>
    public void Render(bool showProgress)
    {
      _Compile(this.ChartInfo.ChartName);
      _Invoke(null, null);
      _AddData(TheDataSet);
      TimerStart();


    }

    Timer timer;
    IChartDataService chartDataService;
    /// <summary>
    /// Keeps the data service for RealTimeData_Tick; for live charts, the passed timer also gets
    /// the tick handler.
    /// </summary>
    public void Render(bool showProgress, Timer timer, IChartDataService chartDataService)
    {
      this.chartDataService = chartDataService;
      _Compile(this.ChartInfo.ChartName);
      _Invoke(timer, chartDataService);
      _AddData(TheDataSet);
      TimerStart();

    }


    /// <summary>
    /// Supplies the first argument to the script's BeforeRender; derived classes can return another
    /// object.
    /// </summary>
    public virtual object GetChartCtrl()
    {
      return (object)ChartCtrl;
    }


    /// <summary>
    /// The compiled class needs a BeforeRender method accepting the chart control and the DataSet,
    /// invoked on chartInstance; otherwise InvokeMember throws. The timer is stored only when
    /// non-null.
    /// </summary>
    internal virtual void _Invoke(Timer timer, IChartDataService chartDataService)
    {
      if (timer != null)
        this.timer = timer;
      if (ChartInfo.UsedCustomCode && instanceType != null)
      {

        List<object> args = new List<object>();
        args.Add(GetChartCtrl());
        args.Add(this.TheDataSet);

        instanceType.InvokeMember("BeforeRender", BindingFlags.InvokeMethod, null, chartInstance, args.ToArray());
      }


      if (ChartInfo.IsLiveChart && timer != null)
      {
        // The handler is added on each call that passes a timer to a live chart.
        timer.Tick += RealTimeData_Tick;
        timer.Enabled = true;
        timer.Start();

      }

    }

    /// <summary>
    /// TimerStart and TimerStop act only on live charts that have a timer; otherwise they do
    /// nothing.
    /// </summary>
    public void TimerStart()
    {
      if (ChartInfo.IsLiveChart && timer != null)
      {
        timer.Start();
      }
    }

    public void TimerStop()
    {
      if (ChartInfo.IsLiveChart && timer != null)
        timer.Stop();
    }

    /// <summary>
    /// Must run before Render so that _AddData sees the DataSet. It also moves AreaContainer areas
    /// into Areas, as Load does.
    /// </summary>
    public virtual void BindData(DataSet ds)
    {
      this.TheDataSet = ds;

      foreach (var area in ChartInfo.AreaContainer.ChartAreas)
      {
        ChartInfo.Areas.Add(area);
      }
      ChartInfo.AreaContainer.ChartAreas.Clear();

    }

    /// <summary>
    /// Returns at once when custom code is used, leaving data binding to the script. Each series is
    /// matched to an area definition by its chart area's name, falling back to the first
    /// definition. Definitions without a TableName are skipped, and a null dataSet ends the whole
    /// loop. Points are cleared before binding, so an empty Y column leaves the series empty. With
    /// an X member, X values come from that column; otherwise points get index positions.
    /// </summary>
    internal virtual void _AddData(DataSet dataSet)
    {
      if (ChartInfo.UsedCustomCode)
        return;




      for (int i = 0; i < ChartCtrl.Series.Count; i++)
      {

        var serie = ChartCtrl.Series[i];
        if (serie != null)
        {
          var area = ChartCtrl.ChartAreas[serie.ChartArea];

          var areaInfo = ChartInfo.Areas[area.Name];
          if (areaInfo == null && ChartInfo.Areas.Count > 0)
          {
            areaInfo = ChartInfo.Areas[0];
          }
          if (areaInfo != null)
          {
            if (string.IsNullOrEmpty(areaInfo.TableName))
              continue;
            if (dataSet == null || areaInfo == null)
              return;
            DataTable datatable = dataSet.Tables[areaInfo.TableName];
            if (datatable != null)
            {
              // YValueMembers is used as one column name; a name not in the table gives an empty
              // array.
              var serieData = GetDataAsDoubleArray(datatable, serie.YValueMembers);

              serie.Points.Clear();

              if (serieData.Length > 0)
              {
                if (!string.IsNullOrEmpty(serie.XValueMember))
                {
                  var xData = GetDataAsObjectArray(datatable, serie.XValueMember);
                  serie.Points.DataBindXY(xData, new IEnumerable[] { serieData });
                }
                else
                {
                  serie.Points.DataBindY(new IEnumerable[] { serieData });

                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// The timer is switched off while the tick runs and back on at the end. This way
    /// MessageBox.Show, which runs its own message loop, cannot deliver another tick into an
    /// unfinished one. GetData is called once, and every series gets the same timestamp. A failure
    /// in one series is shown without stopping the others. Area lookup and fallback match _AddData.
    /// </summary>
    public void RealTimeData_Tick(object sender, EventArgs e)
    {
      timer.Enabled = false;
      DateTime now = DateTime.Now;

      var ds = chartDataService.GetData();
      for (int i = 0; i < ChartCtrl.Series.Count; i++)
      {

        var serie = ChartCtrl.Series[i];
        if (serie != null)
        {
          var area = ChartCtrl.ChartAreas[serie.ChartArea];

          var areaInfo = ChartInfo.Areas[area.Name];
          if (areaInfo == null && ChartInfo.Areas.Count > 0)
          {
            areaInfo = ChartInfo.Areas[0];
          }
          if (areaInfo != null)
          {
            if (string.IsNullOrEmpty(areaInfo.TableName))
              continue;
            if (ds == null)
              continue;
            DataTable datatable = ds.Tables[areaInfo.TableName];
            if (datatable != null)
            {

              try
              {
                AddNewPoint(now, serie, datatable);
              }
              catch (Exception exp)
              {
                MessageBox.Show(exp.Message);
              }
            }
          }
        }
      }
      // Repaints once, after all series are updated.
      ChartCtrl.Invalidate();
      timer.Enabled = true;
    }

    /// <summary>
    /// Width in seconds of the live window kept by AddNewPoint.
    /// </summary>
    double intervalAsSecond = 60;

    /// <summary>
    /// Every value in the Y column becomes a point at the same X, so a 3-row table adds 3 points at
    /// this timestamp. Points older than timestamp minus 60 s are then dropped from the front,
    /// which relies on points being in time order. At 10:00:30, anything before 09:59:30 goes. The
    /// series must hold a point here, since Points[0] is read first.
    /// </summary>
    public void AddNewPoint(DateTime timeStamp, Series ptSeries, DataTable table)
    {
      double axisPoint = timeStamp.ToOADate();
      var serieData = GetDataAsDoubleArray(table, ptSeries.YValueMembers);
      int i = 0;
      foreach (var s in serieData)
      {

        ptSeries.Points.AddXY(axisPoint, s);
        i++;
      }


      DateTime dtLowest = timeStamp.AddSeconds(intervalAsSecond * -1);
      double XLowest = dtLowest.ToOADate();

      while (ptSeries.Points[0].XValue < XLowest)
      {
        ptSeries.Points.RemoveAt(0);
        if (ptSeries.Points.Count < 1)
          break;
      }

      // Sets the first chart area's X range from the oldest remaining point to 60 s after it,
      // whatever area the series is in. With several series, the last one processed decides the
      // range.
      ChartCtrl.ChartAreas[0].AxisX.Minimum = ptSeries.Points[0].XValue;
      ChartCtrl.ChartAreas[0].AxisX.Maximum = DateTime.FromOADate(ptSeries.Points[0].XValue).AddSeconds(intervalAsSecond).ToOADate();

    }

    private DateTime minValue;
    private DateTime maxValue;

    public IEnumerable<object> GetDataValues(DataRow[] rows, string fieldName)
    {
      return rows
     .Select(x => x.Field<object>(fieldName));
    }

    /// <summary>
    /// Both are lazy: Field runs only when the result is enumerated, and a DBNull cell throws for a
    /// non-nullable T.
    /// </summary>
    public static IEnumerable<T> GetDataArray<T>(DataRow[] rows, string fieldName)
    {
      return rows
     .Select(x => x.Field<T>(fieldName));
    }


    internal double[] GetDataAsDoubleArray(DataTable table, string fieldName)
    {
      DataColumn col = table.Columns[fieldName];
      List<double> dataList = new List<double>();

      if (col == null)
        return dataList.ToArray();

      // Currently, I perform data convertion on the fly and do not
      // cache the type. 
      bool _isString = col.DataType == typeof(System.String);
      bool _isDouble = col.DataType == typeof(System.Double);
      bool _isInt = col.DataType == typeof(System.Int32);
      string colName = col.ColumnName;
      foreach (DataRow row in table.Rows)
      {
        var value = row[colName];
        if (value == null || value == DBNull.Value)
        {
          dataList.Add(0);
          continue;
        }

        if (_isInt)
        {
          dataList.Add(Convert.ToDouble(value));
          continue;
        }

        if (_isDouble)
        {
          // Direct unboxing is valid because the column's DataType is Double.
          dataList.Add((double)value);
          continue;
        }

        if (_isString)
        {
          var svalue = value.ToString();
          double d = 0;
          try
          {
            //5423,23
            svalue = svalue.Replace(',', '.');
            double.TryParse(svalue, NumberStyles.Float, CultureInfo.InvariantCulture, out d);

            dataList.Add(d);
            continue;
          }
          catch (Exception)
          {
            try
            {
              double.TryParse(svalue, NumberStyles.Integer, CultureInfo.InvariantCulture, out d);
              dataList.Add(d);

            }
            catch (Exception)
            {


            }
            continue;


          }



        }

        double res = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
        dataList.Add(res);


      }

      return dataList.ToArray();
    }

    /// <summary>
    /// Returns raw cell values in row order, DBNull included; a missing column gives an empty
    /// array.
    /// </summary>
    internal object[] GetDataAsObjectArray(DataTable table, string fieldName)
    {
      List<object> dataList = new List<object>();

      DataColumn col = table.Columns[fieldName];
      if (col == null)
        return dataList.ToArray();
      string colName = col.ColumnName;
      foreach (DataRow row in table.Rows)
      {
        var value = row[colName];
        dataList.Add(value);
      }

      return dataList.ToArray();
    }

    /// <summary>
    /// Column mode only records member names for a later _AddData call. ValueColumn and
    /// ArgumentColumn are read as "Table.Column", and the second dot-separated part is used, so
    /// "Sales.Amount" sets YValueMembers to "Amount". A value without a dot makes arr[1] throw.
    /// Otherwise, stored string values are converted using the series' value types and bound as
    /// points, with X values only when UseArguments is set.
    /// </summary>
    private void AddDataPoint(Series serie, ChartSerieData cdserie, DataTable dtable)
    {
      if (cdserie.DataFromColumn && cdserie.ValueColumn != string.Empty)
      {
        var arr = cdserie.ValueColumn.Split('.');
        string f1 = arr[1];
        string f2 = string.Empty;

        if (cdserie.UseArguments)
        {
          var arr2 = cdserie.ArgumentColumn.Split('.');
          f2 = arr2[1];
        }

        // When arguments are off, the X member stays empty, so _AddData binds Y values only.
        serie.XValueMember = f2;
        serie.YValueMembers = f1;

        return;
      }

      List<object> cats = cdserie.CovnertValuesToList(cdserie.XValueAsString, (int)serie.XValueType);
      List<object> values = cdserie.CovnertValuesToList(cdserie.YValueAsString, (int)serie.YValueType);

      if (cdserie.UseArguments)
        serie.Points.DataBindXY(cats, new IEnumerable[] { values });
      else
      {
        serie.Points.DataBindY(new IEnumerable[] { values });

      }
    }



    /// <summary>
    /// Creates a Series named after cdserie, with its chart type mapped by
    /// ChartUtility.GetMSChartType.
    /// </summary>
    public void AddSerie(Chart mschart, ChartSerieData cdserie, ChartDataContainer cdatacontainer, DataTable dtable)
    {

      
      Series serie = new Series(cdserie.Name);
      serie.ChartType = ChartUtility.GetMSChartType(cdserie.ChartType);
    }

    internal virtual void _Compile(string ochartName)
    {
      _Compile(ochartName, ChartInfo.Script);
    }

    /// <summary>
    /// Does nothing unless UsedCustomCode is set. The script is compiled in memory as an x86
    /// library with unsafe code allowed, against the references from InitAssemblies. Any entry in
    /// cr.Errors, warnings included, aborts with the first message. The script must declare the
    /// class named by ChartUtility.GetClassName in namespace Cymevio.ChartEx.Core, with a
    /// parameterless constructor. If that type is absent, chartInstance and instanceType keep their
    /// earlier values.
    /// </summary>
    internal virtual void _Compile(string ochartName, string chartCode)
    {
      if (!ChartInfo.UsedCustomCode)
        return;
      string className = ChartUtility.GetClassName(ochartName);

      Dictionary<string, string> providerOptions = new Dictionary<string, string>();

      providerOptions.Clear();
      providerOptions.Add("CompilerVersion", compilerVersion);

      CompilerParameters cp = new CompilerParameters();
      cp.CompilerOptions = " /unsafe /target:library /platform:x86";
      cp.GenerateExecutable = false;
      cp.IncludeDebugInformation = false;

      List<string> codes = new List<string>();
      codes.Add(chartCode);

      var references = InitAssemblies();

      cp.ReferencedAssemblies.AddRange(references.ToArray());

      
      using (CSharpCodeProvider provider = new CSharpCodeProvider(providerOptions))
      {

        CompilerResults cr = provider.CompileAssemblyFromSource(cp, codes.ToArray());
        if (cr.Errors.Count > 0)
        {
          throw new Exception(cr.Errors[0].ErrorText);
        }
        else
        {
          assembly = cr.CompiledAssembly;

          Type type = assembly.GetType("Cymevio.ChartEx.Core." + className);

          if (type != null)
          {
            chartInstance = Activator.CreateInstance(type);
            instanceType = chartInstance.GetType();
          }

        }
      }

    }

    /// <summary>
    /// Assembly names the script is compiled against. This library's own assembly is included so
    /// the script can use its types.
    /// </summary>
    public List<string> InitAssemblies()
    {
      List<string> assemblies = new List<string>();

      assemblies.Add("System.dll");
      assemblies.Add("System.Data.dll");
      assemblies.Add("System.Data.DataSetExtensions.dll");
      assemblies.Add("System.Core.dll");
      assemblies.Add("System.Xml.dll");
      assemblies.Add("System.Xml.Linq.dll");

      assemblies.Add("System.Net.dll");
      assemblies.Add("System.IO.dll");

      assemblies.Add("System.Drawing.dll");
      assemblies.Add("System.Windows.Forms.dll");
      assemblies.Add("System.Data.Linq.dll");

      assemblies.Add("System.Runtime.Serialization.dll");
      assemblies.Add("System.Windows.Forms.DataVisualization.dll");

      assemblies.Add("System.Threading.dll");

      assemblies.Add("System.Web.dll");
      assemblies.Add("System.Web.DataVisualization.dll");

      assemblies.Add("Newtonsoft.Json.dll");
      assemblies.Add("Cymevio.ChartEx.Core.dll");

      return assemblies;

    }

    /// <summary>
    /// Empty virtual hooks; _Invoke calls BeforeRender on the compiled script instance, not on
    /// these.
    /// </summary>
    public virtual void BeforeRender(Chart chartCtrl)
    {

    }
    public virtual void AfterRender(Chart chartCtrl)
    {

    }

  }
}
