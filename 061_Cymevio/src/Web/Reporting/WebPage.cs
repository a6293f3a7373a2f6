/*
 * Holds an HTML report template and its URL, substitutes @-prefixed parameters into them, and
 * passes the result to HtmlRenderer to produce ContentRendered. The usual order is to load a
 * template, call BindData with data sets and parameters, then call Render; RenderUrl changes only
 * the URL. The serialization helpers move the whole object to and from XML streams, while Load and
 * Save move the raw template text.
 */
using Cymevio.Common.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Business.Framework;
using Cymevio.Common.Serialization;
using Cymevio.Web.Rendering;

namespace Cymevio.Web.Reporting
{
	public class WebPage
	{
		public string ModuleName { get; set; } = "";
		/// <summary>
		/// Url of the report.
		/// </summary>
		public string Url { get; set; } = "";

		private string _htmlContent = string.Empty;
		private string _javaScriptContent = string.Empty;
		private string _ContentRendered = string.Empty;

		/// <summary> Initializes a new instance of the <see cref="WebPage"/> class.
		/// </summary>
		public WebPage() { 
		}

		public string Content
		{
			get { return _htmlContent; }
			set { _htmlContent = value; }
		}

		public string JavaScriptContent
		{
			get { return _javaScriptContent; }
			set { _javaScriptContent = value; }
		}

		public string ContentRendered
		{
			get { return _ContentRendered; }
			set { _ContentRendered = value; }
		}

		internal Dictionary<string, string> paramsDic = null;
		protected List<DataSet> dsList = null;

		public void BindData(List<DataSet> dsList, Dictionary<string, string> paramsDic = null){
			this.dsList = dsList;
			this.paramsDic = paramsDic;
		}

		/// <summary>
		/// Render variable inside Url of the report
		/// </summary>
		public void RenderUrl(){

			if (paramsDic != null)
			{
				foreach(string k in paramsDic.Keys){
					// Keys work with or without the @ sign; for example, key id with value 5 turns
					// the Url /r?x=@id into /r?x=5.
					string k_ = k; if (!k_.StartsWith("@")) k_ = "@" + k; 
					Url = Url.Replace(k_, paramsDic[k]);
				}
			}
		}

		/// <summary> Render template.
		/// </summary>
		public void Render(IDataSetProvider mainService, Dictionary<string, string> paramsDic = null) {
			string content = Content;
			string url = Url;
			// Parameters are replaced across the whole template text before the renderer parses
			// it, so they also reach element expressions; Url is updated in place here as well.
			if (paramsDic != null)
				foreach (string k in paramsDic.Keys)
				{
					string k_ = k; if (!k_.StartsWith("@")) k_ = "@" + k;
					content = content.Replace(k_, paramsDic[k]);
					Url = Url.Replace(k_, paramsDic[k]);
				}
			
			var renderer = new HtmlRenderer();
			renderer.Content = content;
			// The data sets passed on are the ones stored by BindData, or null if BindData was
			// never called.
			renderer.BindData(dsList, paramsDic);
			renderer.Render(mainService, paramsDic);
			this.ContentRendered = renderer.ContentRendered;
			renderer.ContentRendered = string.Empty;
		}
				
		#region Web Report
		public string GetWebReportContent()
		{
			var css = "body {\r\n  background: rgb(204,204,204); \r\n}\r\npage {\r\n  background: white;\r\n  display: block;\r\n  margin: 0 auto;\r\n  margin-bottom: 0.5cm;\r\n  box-shadow: 0 0 0.5cm rgba(0,0,0,0.5);\r\n}\r\npage[size='A4'] {  \r\n  width: 21cm;\r\n  height: 29.7cm; \r\n}\r\npage[size='A4'][layout='portrait'] {\r\n  width: 29.7cm;\r\n  height: 21cm;  \r\n}\r\n@media print {\r\n  body, page {\r\n    margin: 0;\r\n    box-shadow: 0;\r\n  }\r\n}";

            return "";
		}
		#endregion


		#region Serialization

		public static T Load<T>(Stream ms)
		{
			// An empty stream yields a new instance from T's parameterless constructor instead of
			// going through XML deserialization.
			if (ms.Length == 0)
				return (T)Activator.CreateInstance(typeof(T));

			return SerializationUtility.DeserializeXml<T>(ms);
		}

		public Stream SaveAsStream<T>()
		{
			var ms = new MemoryStream();
			// The cast throws InvalidCastException unless this object is a T; the stream is
			// rewound so the caller can read it from the start.
			SerializationUtility.SerializeXml<T>((T)(object)this, ms);
			ms.Position = 0;
			return ms;
		}

		/// <summary> Load the template
		/// </summary>
		public void Load(System.IO.Stream stream) {
			// Reading starts at position 0 whatever the current position is, and disposing the
			// reader also closes the passed stream.
			stream.Position = 0;
			var sr = new System.IO.StreamReader(stream);
			Content = sr.ReadToEnd();
			sr.Dispose();
		}
		/// <summary> Load the template
		/// </summary>
		public void Load(byte[] htmlData) {
			System.IO.MemoryStream ms = new System.IO.MemoryStream(htmlData);
			var sr = new System.IO.StreamReader(ms);
			Content = sr.ReadToEnd();
			sr.Dispose();
			ms.Dispose();
		}
		/// <summary> Load the template
		/// </summary>
		public void Load(string html)
		{
			Content = html;
		}

		/// <summary> Save the template as stream
		/// </summary>
		public void Save(System.IO.Stream stream) {
			// Content is written from the start with the writer's default UTF-8 encoding, and the
			// stream is rewound after flushing; the writer is not disposed, so the stream stays
			// open.
			stream.Position = 0;
			var sw = new StreamWriter(stream);
			sw.Write(Content);
			sw.Flush();
			stream.Position = 0;
		}

		public static Stream ToStream(string str)
		{
			string xml = "<Content>" + str + "</Content>";

			MemoryStream stream = new MemoryStream();
			// This encoding writes no byte order mark and throws on invalid characters.
			StreamWriter writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false, true), 1024, true);
			writer.Write(xml);
			writer.Flush();
			// Disposing the writer leaves the memory stream open.
			writer.Dispose();
			stream.Position = 0;
			return stream;
		}
		
		#endregion
	}
}
