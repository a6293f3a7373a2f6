/*
 * Converts between an NDashboard's component list and a XAML Canvas string. DashboardToXaml writes
 * one comp: element per component, carrying CompId, Width, Height, Canvas.Left and Canvas.Top
 * attributes. XamlToDashboard reads such XAML back: it copies size and position onto components
 * matched by CompId and clamps them, pulls in components found in the shell's current document,
 * and drops components whose ids no longer appear. The two directions are tied only by these
 * attribute names, so they must stay in step.
 */
using Cymevio.Common.Collection;
using Cymevio.Dashboard.Core.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Demo.XamlDesigner.Transformer
{
	public class XamlToNDashboardTransformer
	{
		public XamlToNDashboardTransformer()
		{
		}

		/// <summary>
		/// Changes dboard in place and returns the same instance. Top-level elements with no
		/// CompId, or an empty one, are skipped and do not keep any component from being removed.
		/// </summary>
		public static NDashboard XamlToDashboard(string xaml, NDashboard dboard)
		{
			var items = XElement.Parse(xaml).Elements();
			var comps = new List<Guid>();

			var xamlGuids = new List<Guid>();
			foreach (var item in items)
			{
				var itemName = item.Name.LocalName;
				var pReportId = item.Attribute("CompId");
				if (pReportId == null)
					continue;
				if (pReportId != null && pReportId.Value == string.Empty)
					continue;

				// A CompId that is not a valid Guid makes the constructor throw FormatException,
				// and the transform stops partway.
				var reportId = new Guid(pReportId.Value);
				xamlGuids.Add(reportId);

				// Any element with a CompId must carry all four layout attributes, or reading
				// Value on the missing one throws NullReferenceException.
				var swidth = item.Attribute("Width").Value;
				var sheigth = item.Attribute("Height").Value;
				var stop = item.Attribute("Canvas.Top").Value;
				var sleft = item.Attribute("Canvas.Left").Value;

				var isFound = false;
				// Every component with a matching Id is updated, so duplicate ids all receive the
				// same layout.
				foreach (BaseDComponent comp in dboard.Items)
				{
					if (comp.Id == reportId)
					{
						isFound = true;
						comp.Width = Convert(swidth);
						comp.Height = Convert(sheigth);
						comp.Top = Convert(stop);
						comp.Left = Convert(sleft);
						// Clamps the layout: a Height of 2500 becomes 2000, a Top of 3 becomes 10
						// (not 5), and a Left of 1600 becomes 1500.
						if (comp.Height > 2000)
						{
							comp.Height = 2000;
						}
						if (comp.Width > 2000)
						{
							comp.Width = 2000;
						}
						if (comp.Top < 5)
						{
							comp.Top = 10;
						}
						if (comp.Left < 5)
						{
							comp.Left = 10;
						}
						if (comp.Top > 1500)
						{
							comp.Top = 1500;
						}
						if (comp.Left > 1500)
						{
							comp.Left = 1500;
						}
					}
				}
				// A component absent from dboard is looked up by id in the shell's current
				// document and added as it is, without the XAML size or position; this needs
				// Shell.Instance and its CurrentDocument to be set.
				if (!isFound)
				{
					var missingComp = ICSharpCode.XamlDesigner.Shell.Instance.CurrentDocument.Dashboard.Items.GetById(reportId);
					if (missingComp != null)
					{
						dboard.Items.Add(missingComp);
					}
				}
			}

			// Components to drop are gathered first so that dboard.Items is not changed while it
			// is being enumerated.
			var removed = new List<BaseDComponent>();
			foreach (BaseDComponent comp in dboard.Items)
			{
				if (!xamlGuids.Contains(comp.Id))
				{
					removed.Add(comp);
				}
			}
			foreach (var item in removed)
			{
				dboard.Items.Remove(item);
			}
			return dboard;
		}

		/// <summary>
		/// Cuts the text at the first '.' or ',' before parsing, so "123.75" gives 123 and "12,5"
		/// gives 12. It tries the current culture, then the invariant one. A failed TryParse sets
		/// result to 0, so the starting 100 never survives and "Auto" gives 0.
		/// </summary>
		static double Convert(string value)
		{
			if (value.IndexOf('.') != -1)
			{
				value = value.Substring(0, value.IndexOf('.'));
			}
			if (value.IndexOf(',') != -1)
			{
				value = value.Substring(0, value.IndexOf(','));
			}
			double result = 100;
			if (!Double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out result))
			{
				Double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result);
			}
			return result;
		}

		/// <summary>
		/// Returns the parsed root unchanged. It throws NullReferenceException when an element with
		/// a CompId lacks any of the four layout attributes.
		/// </summary>
		XElement SerializeDesignerItems(string xaml)
		{
			var root = XElement.Parse(xaml);
			foreach (var item in root.Elements())
			{
				var itemName = item.Name.LocalName;
				var compId = item.Attribute("CompId");
				if (compId == null)
					continue;
				var swidth = item.Attribute("Width").Value;
				var sheigth = item.Attribute("Height").Value;
				var stop = item.Attribute("Canvas.Top").Value;
				var sleft = item.Attribute("Canvas.Left").Value;
			}
			return root;
		}


		/// <summary>
		/// The header maps the comp prefix to the Cymevio.Dashboard.Designer namespace in
		/// Cymevio.Dashboard.Main, which the per-component elements rely on. Writing the XAML can
		/// also assign new Ids to components that had none.
		/// </summary>
		public static string DashboardToXaml(NDashboard dashboard)
		{
			var xmlDefinition = @"
<Canvas xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" 
xmlns:comp=""clr-namespace:Cymevio.Dashboard.Designer;assembly=Cymevio.Dashboard.Main""
xmlns:designer=""clr-namespace:Cymevio.Dashboard.Designer"" 
Background=""WhiteSmoke"" VerticalAlignment=""Stretch"" HorizontalAlignment=""Stretch"">
	";

			var sb = new StringBuilder();
			sb.AppendLine(xmlDefinition);
			foreach (BaseDComponent comp in dashboard.Items)
			{
				var itemXml = GetComponentText(comp);
				sb.AppendLine(itemXml);
			}
			sb.AppendLine("</Canvas>");
			return sb.ToString();
		}

		static string GetComponentText(BaseDComponent comp)
		{
			// A fresh Id is stored on the component itself, so the dashboard and the XAML share it
			// when XamlToDashboard later matches CompId.
			if (comp.Id == System.Guid.Empty)
				comp.Id = System.Guid.NewGuid();
			var itemName = GetComponentName(comp);

			if (itemName == "")
			{
				return string.Empty;
			}
			else
			{
				var sb = new StringBuilder();
				var text = @"

<comp:{5}					  
	CompId=""{0}""
	Width=""{1}""
    Height=""{2}""
    Canvas.Left=""{3}""
    Canvas.Top=""{4}"">
</comp:{5}>
";
				// The numbers are formatted with the current culture, so a Width of 120.5 may
				// appear as "120,5", which Convert then reads back as 120.
				sb.AppendFormat(text,
				comp.Id,
				comp.Width,
				comp.Height,
				comp.Left,
				comp.Top,
				itemName);
				return sb.ToString();
			}
		}

		/// <summary>
		/// The first type test that matches wins, so a subtype has to be tested before its base
		/// type. Unlisted non-null types fall back to TextWidget, and a null comp reaches the
		/// throw, where comp.GetType() itself raises NullReferenceException.
		/// </summary>
		static string GetComponentName(BaseDComponent comp)
		{
			var itemName = "";
			if (comp is HtmlTextDComponent) itemName = "HtmlWidget";
			else if (comp is TextDComponent) itemName = "TextWidget";
			else if (comp is TextComponent) itemName = "TextWidget";
			else if (comp is TextBoxDComponent) itemName = "TextBoxWidget";
			else if (comp is ReportDComponent) itemName = "ReportWidget";
			else if (comp is ChartDComponent) itemName = "ChartWidget";
			else if (comp is ParameterDComponent) itemName = "ParameterWidget";
			else if (comp is DataSetDComponent) itemName = "DataSetWidget";
			else if (comp is PivotTableDComponent) itemName = "CrossTableWidget";
			else if (comp is ImageDComponent) itemName = "ImageWidget";
			else if (comp is WebPageDComponent) itemName = "WebPageWidget";
			else if (comp is UriDComponent) itemName = "WebPageWidget";
			else if (comp is ScriptDComponent) itemName = "ScriptWidget";
			else if (comp is null) itemName = "";
			else itemName = "TextWidget";

			if (itemName == "")
			{
				throw new System.Exception("Widget could not be null:" + comp.GetType().FullName);
			}
			return itemName;
		}
	}
}
