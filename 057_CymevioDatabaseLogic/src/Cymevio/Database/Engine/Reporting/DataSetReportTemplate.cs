/*
 * Turns a DataSet into the XML text of a report definition in the 2005 reportdefinition namespace,
 * returned as a string or as a UTF-8 stream. GetReportString writes the page frame, one shared
 * data source and one DataSet with Fields per table. Inside the body it writes an optional title
 * and then one Table per DataTable, each built by AddDataTable. AddDataTable emits footer, detail
 * and header rows whose cells all go through AddCell, using the color and alignment properties as
 * they stand at write time. Header captions come from the strings given to the constructor, with
 * column names as the fallback.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Globalization;

namespace Cymevio.Database.Engine.Reporting
{
	/// <summary>
	/// Builds an RDLC report definition from a DataSet. Every table in the set gets its own
	/// DataSet, named after the table and declaring its columns as Fields, and its own Table item.
	/// Color setters keep only the ARGB value, so ColorTranslator.ToHtml writes "#RRGGBB" instead
	/// of a color name; for example, Color.Red becomes "#FF0000".
	/// </summary>
	public class DataSetReportTemplate : ReportDocument
	{
		/// <summary>
		/// Source of every table and column written. Dispose also disposes it, so the template
		/// takes ownership of whatever DataSet it is given.
		/// </summary>
		private DataSet dataSet;
		private string reportPath = @"C:\Reports\";
		private String _reportName = "Default.rdlc";
		/// <summary>
		/// Optional header captions, matched to columns by position. The array is kept, not copied,
		/// so later edits by the caller show up in the next report.
		/// </summary>
		private String[] headers = new String[0];
		#region Report Style

		#region ColorStyle
		/// <summary>
		/// Header cells default to light grey #EEEEEE with black text, the same grey the alternate
		/// body rows use.
		/// </summary>
		private Color backgroundColorHeader = Color.FromArgb(238, 238, 238);
		private Color textColorHeader = Color.FromArgb(0, 0, 0);
		
		/// <summary>
		/// Body rows alternate between this background and _backgroundColorAltBody, so by default
		/// the stripes are white and light grey.
		/// </summary>
		private Color _backgroundColorBody = Color.FromArgb(255, 255, 255);
		private Color _textColorHeaderBody = Color.FromArgb(0, 0, 0);
		
		private Color _backgroundColorAltBody = Color.FromArgb(238, 238, 238);
		private Color textColorHeaderAltBody = Color.FromArgb(0, 0, 0);
		
		private Color _backgroundColorFooter = Color.FromArgb(255, 255, 255);
		private Color _textColorHeaderFooter = Color.FromArgb(0, 0, 0);
		#endregion

		#region Font
		private int fontWeightHeader = 100;
		private FontStyle fontStyleHeader = FontStyle.Regular;
		/// <summary>
		/// Each instance creates its own Arial families, and Dispose releases them.
		/// </summary>
		private FontFamily fontFamilyHeader = new FontFamily("Arial");
		private String fontSizeHeader = "10pt";
		private String textAlignHeader = "Left";

		private int _fontWeightBody = 100;
		private FontStyle _fontStyleBody = FontStyle.Regular;
		private FontFamily fontFamilyBody = new FontFamily("Arial");
		private String _fontSizeBody = "10pt";
		private string _textAlignBody = "Left";

		private int _fontWeightFooter = 100;
		private FontStyle _fontStyleFooter = FontStyle.Regular;
		private FontFamily _fontFamilyFooter = new FontFamily("Arial");
		private String _fontSizeFooter = "10pt";
		private String textAlignFooter = "Left";
		#endregion
		#endregion

		/// <summary>
		/// Guards Dispose so the owned fonts and DataSet are released at most once.
		/// </summary>
		private bool disposed = false;

		#region Constructors
		/// <summary>
		/// Changes the caller's DataSet in place: its Locale becomes the invariant culture, and the
		/// change is visible outside the template. A null pheaders becomes an empty array. Entries
		/// past the last column are never read.
		/// </summary>
		public DataSetReportTemplate(DataSet dataSet, params String[] pheaders)
		{
			if (dataSet == null)
			{
				throw new ArgumentNullException("dataSet", "dataSet cannot be null.");
			}

			this.dataSet = dataSet;
			dataSet.Locale = CultureInfo.InvariantCulture;
			if (pheaders == null)
			{
			    headers = new String[0];
			}
			else
			{
			    headers = pheaders;
			}
		}
	   
		/// <summary>
		/// Passes a null header array, which the main constructor turns into an empty one, so every
		/// caption falls back to its column name.
		/// </summary>
		public DataSetReportTemplate(DataSet dataSet) : this(dataSet, null)
		{
		}

		/// <summary>
		/// Starts from an empty DataSet named Default with no tables and leaves its Locale as is.
		/// Tables must be added through Data before GetReportString is called, because it reads
		/// Tables[0].
		/// </summary>
		public DataSetReportTemplate()
		{
			dataSet = new DataSet("Default");
		}
		#endregion

		#region Header Properties
		public Color BackgroundColorHeader
		{
			get
			{
				return backgroundColorHeader;
			}
			set
			{
				backgroundColorHeader = Color.FromArgb(value.ToArgb());
			}
		}

		public Color TextColorHeader
		{
			get
			{
				return textColorHeader;
			}
			set
			{
				textColorHeader = Color.FromArgb(value.ToArgb());
			}
		}

		public int FontWeightHeader
		{
			get
			{
				return fontWeightHeader;
			}
			set
			{
				fontWeightHeader = value;
			}
		}

		public FontStyle FontStyleHeader
		{
			get
			{
				return fontStyleHeader;
			}
			set
			{
				fontStyleHeader = value;
			}
		}

		public FontFamily FontFamilyHeader
		{
			get
			{
				return fontFamilyHeader;
			}
			set
			{
				fontFamilyHeader = value;
			}
		}

		public String FontSizeHeader
		{
			get
			{
				return fontSizeHeader;
			}
			set
			{
				fontSizeHeader = value;
			}
		}
		#endregion

		#region Body Properties

		/// <summary>
		/// Used on odd detail rows; BackgroundColorBodyAlternate covers the even rows.
		/// </summary>
		public Color BackgroundColorBody
		{
			get
			{
				return _backgroundColorBody;
			}
			set
			{
				_backgroundColorBody = Color.FromArgb(value.ToArgb());
			}
		}
		public Color TextColorBody
		{
			get
			{
				return _textColorHeaderBody;
			}
			set
			{
				_textColorHeaderBody = Color.FromArgb(value.ToArgb());
			}
		}
		public int FontWeightBody
		{
			get
			{
				return _fontWeightBody;
			}
			set
			{
				_fontWeightBody = value;
			}
		}
		public FontStyle FontStyleBody
		{
			get
			{
				return _fontStyleBody;
			}
			set
			{
				_fontStyleBody = value;
			}
		}
		public FontFamily FontFamilyBody
		{
			get
			{
				return fontFamilyBody;
			}
			set
			{
				fontFamilyBody = value;
			}
		}
		public String FontSizeBody
		{
			get
			{
				return _fontSizeBody;
			}
			set
			{
				_fontSizeBody = value;
			}
		}
		#endregion

		#region Footer Properties
		/// <summary>
		/// Footer cells carry no value, so these colors and TextAlignFooter decide how they look.
		/// </summary>
		public Color BackgroundColorFooter
		{
			get
			{
				return _backgroundColorFooter;
			}
			set
			{
				_backgroundColorFooter = Color.FromArgb(value.ToArgb());
			}
		}
		public Color TextColorFooter
		{
			get
			{
				return _textColorHeaderFooter;
			}
			set
			{
				_textColorHeaderFooter = Color.FromArgb(value.ToArgb());
			}
		}
		public int FontWeightFooter
		{
			get
			{
				return _fontWeightFooter;
			}
			set
			{
				_fontWeightFooter = value;
			}
		}
		public FontStyle FontStyleFooter
		{
			get
			{
				return _fontStyleFooter;
			}
			set
			{
				_fontStyleFooter = value;
			}
		}
		public FontFamily FontFamilyFooter
		{
			get
			{
				return _fontFamilyFooter;
			}
			set
			{
				_fontFamilyFooter = value;
			}
		}
		public String FontSizeFooter
		{
			get
			{
				return _fontSizeFooter;
			}
			set
			{
				_fontSizeFooter = value;
			}
		}
		#endregion

		#region Report Properties
		public String ReportName
		{
			get
			{
				return _reportName;
			}
			set
			{
				_reportName = value;
			}
		}

		public String ReportPath
		{
			get
			{
				return reportPath;
			}
			set
			{
				reportPath = value;
			}
		}

		/// <summary>
		/// Returns the live DataSet rather than a copy, so tables added through it appear in the
		/// next report.
		/// </summary>
		public DataSet Data
		{
			get
			{
				return dataSet;
			}
		}

		/// <summary>
		/// Written verbatim into each header cell's TextAlign element, the default being Left.
		/// </summary>
		public String TextAlignHeader
		{
			get
			{
				return textAlignHeader;
			}
			set
			{
				textAlignHeader = value;
			}
		}

		public String TextAlignBody
		{
			get
			{
				return _textAlignBody;
			}
			set
			{
				_textAlignBody = value;
			}
		}

		public String TextAlignFooter
		{
			get
			{
				return textAlignFooter;
			}
			set
			{
				textAlignFooter = value;
			}
		}
		/// <summary>
		/// The report evaluates this per row: odd rows (1, 3, ...) take the body color and even
		/// rows take this one.
		/// </summary>
		public Color BackgroundColorBodyAlternate
		{
			get
			{
				return _backgroundColorAltBody;
			}
			set
			{
				_backgroundColorAltBody = Color.FromArgb(value.ToArgb());
			}
		}
		public Color TextColorBodyAlternate
		{
			get
			{
				return textColorHeaderAltBody;
			}
			set
			{
				textColorHeaderAltBody = Color.FromArgb(value.ToArgb());
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Renders the report text and wraps its UTF-8 bytes in a new fixed-size MemoryStream
		/// positioned at 0, which the caller must dispose. GetBytes adds no byte order mark.
		/// </summary>
		public MemoryStream GeReportStream(String reportTitle, bool addTitle)
		{
			byte[] byteArray = Encoding.UTF8.GetBytes(this.GetReportString(reportTitle, addTitle));
			return new MemoryStream(byteArray);
		}

		/// <summary>
		/// The DataSet needs at least one table, because Tables[0] is read before any XML is
		/// written. Each call builds fresh XML from the current property values. When addTitle is
		/// false, reportTitle is not used.
		/// </summary>
		public String GetReportString(String reportTitle, bool addTitle)
		{
			StringBuilder sbRDLC = new StringBuilder();
			StringWriter swRDLC = new StringWriter(sbRDLC);
			XmlTextWriter xmlWriter = new XmlTextWriter(swRDLC);
			DataTable dataTable = dataSet.Tables[0];

			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.Indentation = 3;
			xmlWriter.Namespaces = true;

			int colCount = dataTable.Columns.Count;

			try
			{
				// The declaration is written as a processing instruction, so it names utf-8 even
				// though the text stays a .NET string until GeReportStream encodes it.
				xmlWriter.WriteProcessingInstruction("xml", @"version=""1.0"" encoding=""utf-8""");
				// Child elements written with an empty prefix and no namespace of their own fall
				// into this default namespace.
				xmlWriter.WriteStartElement("", "Report", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
				xmlWriter.WriteStartElement("", "BottomMargin", null); xmlWriter.WriteString("2.5cm"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "RightMargin", null); xmlWriter.WriteString("2.5cm"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "InteractiveWidth", null); xmlWriter.WriteString("29.7cm"); xmlWriter.WriteEndElement();

				#region Data Source
				// A single data source named after the DataSet. Each Query below refers back to it
				// by that name, so the two must stay equal.
				xmlWriter.WriteStartElement("DataSources");
				{
					xmlWriter.WriteStartElement("DataSource");
					{
						xmlWriter.WriteAttributeString("Name", null, dataSet.DataSetName);

						xmlWriter.WriteStartElement("ConnectionProperties");
						{
							xmlWriter.WriteElementString("DataProvider", "None");
							xmlWriter.WriteElementString("ConnectString", "ItsaSecret");
							xmlWriter.WriteElementString("IntegratedSecurity", "true");
						}
						xmlWriter.WriteEndElement(); // end ConnectionProperties
					}
					xmlWriter.WriteEndElement(); // end DataSource
				}
				xmlWriter.WriteEndElement(); // end DataSources
				#endregion //Data Source

				#region Data Set
				xmlWriter.WriteStartElement("DataSets");
				{
					// One DataSet per table, named after it; each Table item names its own.
					foreach (DataTable table in this.dataSet.Tables)
					{
						xmlWriter.WriteStartElement("DataSet");
						{
							// Table names act as keys here: AddDataTable points each Table item at
							// this DataSet by the same name.
							xmlWriter.WriteAttributeString("Name", null, table.TableName);

						#region Sql statement
						xmlWriter.WriteStartElement("Query");
						{
							xmlWriter.WriteElementString("DataSourceName", dataSet.DataSetName);
							xmlWriter.WriteElementString("CommandType", "Text");
							xmlWriter.WriteElementString("CommandText", "testest");
							xmlWriter.WriteElementString("Timeout", "60");
						}
						xmlWriter.WriteEndElement(); // end Query
						#endregion //Sql statement


						#region Columns
						{
							// One Field per column, named exactly after the column. The
							// =Fields!Name.Value expressions in the detail cells depend on these
							// names.
							xmlWriter.WriteStartElement("Fields");
							{
								for (int i = 0; i < table.Columns.Count; i++)
								{
									xmlWriter.WriteStartElement("Field");
									{
										xmlWriter.WriteAttributeString("Name", null, table.Columns[i].ColumnName);
										xmlWriter.WriteElementString("DataField", null, table.Columns[i].ColumnName);
									}
									xmlWriter.WriteEndElement(); // end Field
								}
							}
							xmlWriter.WriteEndElement(); // end Fields
						}
						#endregion //Columns


						}
						xmlWriter.WriteEndElement(); // end DataSet
					}
				}
				xmlWriter.WriteEndElement(); // end DataSets
				#endregion //Data Set

				#region Headers
				xmlWriter.WriteStartElement("", "Body", null);
				{
					
					
					xmlWriter.WriteStartElement("", "ReportItems", null);
					{
						// When a title is wanted, it becomes the first report item, ahead of every
						// table.
						if (addTitle) AddTitle(xmlWriter, reportTitle);

	 					// Tables are written in collection order, and AddDataTable derives each
	 					// one's vertical position from its index.
	 					foreach (DataTable table in this.dataSet.Tables)
						{
							this.AddDataTable(xmlWriter, table);
						}
					}
					xmlWriter.WriteEndElement(); // end ReportItems

					xmlWriter.WriteStartElement("", "Height", null); xmlWriter.WriteString("2in"); xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement(); // end Body
				#endregion //Headers

				xmlWriter.WriteStartElement("", "LeftMargin", null); xmlWriter.WriteString("2.5cm"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "Width", null); xmlWriter.WriteString("16cm"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "InteractiveHeight", null); xmlWriter.WriteString("29.7cm"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "Language", null); xmlWriter.WriteString("en-US"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "TopMargin", null); xmlWriter.WriteString("2.5cm"); xmlWriter.WriteEndElement();
				xmlWriter.WriteEndElement(); // end Report (required)

				// Flush moves anything the writer still holds into the StringBuilder before the
				// builder is read.
				xmlWriter.Flush();

				// The string is taken before the finally block closes the writer, so closing
				// cannot cut short what is returned.
				return sbRDLC.ToString();
			}
			catch
			{
			   throw;
			}
			finally
			{
				// Closing the XML writer also closes the StringWriter beneath it, whether writing
				// succeeded or failed.
				xmlWriter.Close();	
			}
		}

	   

		/// <summary>
		/// Emits one Table item for a DataTable in this order: footer, details, table-wide style,
		/// header, column widths and placement. Textbox names are TableName + "_textbox" + z-index.
		/// For any column count the three z-index blocks never overlap; with 3 columns the header
		/// uses 1 to 3, details 6 to 8 and footer 9 to 11.
		/// </summary>
		private void AddDataTable(XmlTextWriter xmlWriter, DataTable data)
		{
			int colCount = data.Columns.Count;
			xmlWriter.WriteStartElement("", "Table", null);
			// The item name is "table1" followed by the table name, such as table1Orders. The
			// DataSetName element ties the item to the DataSet emitted earlier under that table
			// name.
			xmlWriter.WriteAttributeString("Name", "table1" + data.TableName);
			xmlWriter.WriteElementString("DataSetName", data.TableName);

			#region Footer
 			xmlWriter.WriteStartElement("", "Footer", null);
			{
				xmlWriter.WriteStartElement("", "TableRows", null);
				{
					xmlWriter.WriteStartElement("", "TableRow", null);
					{
						xmlWriter.WriteStartElement("", "TableCells", null);
						{
							int ZIndex = colCount * 3;

							for (int i = 0; i < colCount; i++)
							{
								int zIndex = ZIndex + i;
								String nameCell = data.TableName + "_textbox" + zIndex;
								// Color strings are recomputed per cell from the current
								// properties. Footer cells get an empty value and weight 0, which
								// AddCell writes as 100.
								String backgroundColor = ColorTranslator.ToHtml(this.BackgroundColorFooter);
								String textColor = ColorTranslator.ToHtml(this.TextColorFooter);

								AddCell(xmlWriter, nameCell, backgroundColor, textColor, this.TextAlignFooter, 0, zIndex, "");
							}
						}
						xmlWriter.WriteEndElement(); // end TableCells
					}
					xmlWriter.WriteStartElement("", "Height", null); xmlWriter.WriteString("0.25in"); xmlWriter.WriteEndElement();
					xmlWriter.WriteEndElement(); // end TableRow
				}
				xmlWriter.WriteEndElement(); // end TableRows
			}
			xmlWriter.WriteEndElement(); // end Footer
			// Stacks tables by index. Each table is 0.75in tall, three 0.25in rows, so table 0
			// starts at 0.625in, table 1 at 1.375in and table 2 at 2.125in, with no gap between
			// them. Invariant formatting keeps the decimal point a dot, as in "1.375in".
			xmlWriter.WriteStartElement("", "Top", null); xmlWriter.WriteString((0.625 + this.dataSet.Tables.IndexOf(data) * 0.75).ToString(CultureInfo.InvariantCulture) + "in"); xmlWriter.WriteEndElement();
			#endregion //Footer

			#region Details
			xmlWriter.WriteStartElement("", "Details", null);
			{
				xmlWriter.WriteStartElement("", "TableRows", null);
				{
					xmlWriter.WriteStartElement("", "TableRow", null);
					{
						xmlWriter.WriteStartElement("", "TableCells", null);
						{
							// Detail z-indexes start at twice the column count, just past the
							// highest header index.
							int ZIndex = colCount * 2;

							for (int i = 0; i < colCount; i++)
							{
								int zIndex = ZIndex + i;
								String nameCell = data.TableName + "_textbox" + zIndex;
								// The cell value is a report expression that reads the Field
								// declared under the same column name, such as =Fields!Name.Value.
								String valueCell = "=Fields!" + data.Columns[i].ColumnName + ".Value";
								// The report computes RowNumber(Nothing) Mod 2 for each row. The
								// result is 1 on odd rows, which picks the body color, and 0 on
								// even rows, which picks the alternate. By default row 1 is
								// #FFFFFF and row 2 is #EEEEEE.
								String backgroundColor = "=iif(RowNumber(Nothing) Mod 2, \"" + ColorTranslator.ToHtml(this.BackgroundColorBody) + "\", \"" + ColorTranslator.ToHtml(this.BackgroundColorBodyAlternate) + "\")";
								String textColor = "=iif(RowNumber(Nothing) Mod 2, \"" + ColorTranslator.ToHtml(this.TextColorBody) + "\", \"" + ColorTranslator.ToHtml(this.TextColorBodyAlternate) + "\")";

								AddCell(xmlWriter, nameCell, backgroundColor, textColor, this.TextAlignBody, 0, zIndex, valueCell);
							}
						}
						xmlWriter.WriteEndElement(); // end TableCells
					}
					xmlWriter.WriteStartElement("", "Height", null); xmlWriter.WriteString("0.25in"); xmlWriter.WriteEndElement();
					xmlWriter.WriteEndElement(); // end TableRow
				}
				xmlWriter.WriteEndElement(); // end TableRows
			}
			xmlWriter.WriteEndElement(); // end Details
			#endregion //Details

			#region Style
			// Table-wide style: orange text color and a solid black border.
			xmlWriter.WriteStartElement("Style");
			{
				xmlWriter.WriteStartElement("Color"); xmlWriter.WriteString("Orange"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("BorderColor");
				{
					xmlWriter.WriteStartElement("Default"); xmlWriter.WriteString("Black"); xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("BorderStyle");
				{
					xmlWriter.WriteStartElement("Default"); xmlWriter.WriteString("Solid"); xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement(); // end Style
			#endregion //Style


			#region Header

			xmlWriter.WriteStartElement("", "Header", null);
			{
				xmlWriter.WriteStartElement("", "TableRows", null);
				{
					xmlWriter.WriteStartElement("", "TableRow", null);
					{
						xmlWriter.WriteStartElement("", "TableCells", null);
						{
							// Header z-indexes start at 1, below the detail block.
							int ZIndex = 1;

							for (int i = 0; i < colCount; i++)
							{
								int zIndex = ZIndex + i;
								String nameCell = data.TableName + "_textbox" + zIndex;
								String valueCell = data.Columns[i].ColumnName;
								// A caption replaces the column name only when one exists at that
								// position and is non-empty. With headers {"Id", ""} and columns
								// id, name, age, the captions are Id, name and age.
								if (i < headers.Length && !String.IsNullOrEmpty(headers[i]))
								{
									valueCell = headers[i];
								}
								String backgroundColor = ColorTranslator.ToHtml(this.BackgroundColorHeader);
								String textColor = ColorTranslator.ToHtml(this.TextColorHeader);

								// Header cells pass weight 700; they are the only cells not
								// written with weight 100.
								AddCell(xmlWriter, nameCell, backgroundColor, textColor, this.TextAlignHeader, 700, zIndex, valueCell);
							}
						}
						xmlWriter.WriteEndElement(); // end TableCells
					}
					xmlWriter.WriteStartElement("", "Height", null); xmlWriter.WriteString("0.25in"); xmlWriter.WriteEndElement();
					xmlWriter.WriteEndElement(); // end TableRow
				}
				xmlWriter.WriteEndElement(); // end TableRows
			}
			xmlWriter.WriteEndElement(); // end Header



			#endregion //Header

			#region Columns
			xmlWriter.WriteStartElement("", "TableColumns", null);
			{
				// Every column is 2.15in wide, so a three-column table spans 6.45in.
				for (int i = 0; i < colCount; i++)
				{
					xmlWriter.WriteStartElement("", "TableColumn", null);
					{
						xmlWriter.WriteStartElement("", "Width", null); xmlWriter.WriteString("2.15in"); xmlWriter.WriteEndElement();
					}
					xmlWriter.WriteEndElement(); // end TableColumn
				}
			}
			xmlWriter.WriteEndElement(); // end TableColumns
			#endregion //Columns

			// 0.75in equals the three 0.25in rows and the step used for Top.
			xmlWriter.WriteStartElement("", "Height", null); xmlWriter.WriteString("0.75in"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("Left"); xmlWriter.WriteString("0.25in"); xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement(); // end Table
		}

		/// <summary>
		/// Adds a fixed 18pt, left-aligned title textbox named textbox200. No Top element is
		/// written for it; the first table below starts at 0.625in.
		/// </summary>
		private void AddTitle(XmlTextWriter xmlWriter, String title)
		{
			xmlWriter.WriteStartElement("", "Textbox", null);
			xmlWriter.WriteAttributeString("Name", "textbox200");

			xmlWriter.WriteStartElement("", "Style", null);
			xmlWriter.WriteStartElement("", "FontSize", null); xmlWriter.WriteString("18pt"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("", "TextAlign", null); xmlWriter.WriteString("Left"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("", "PaddingLeft", null); xmlWriter.WriteString("2pt"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("", "PaddingBottom", null); xmlWriter.WriteString("2pt"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("", "PaddingRight", null); xmlWriter.WriteString("2pt"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("", "PaddingTop", null); xmlWriter.WriteString("2pt"); xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement(); // end Style

			xmlWriter.WriteStartElement("", "CanGrow", null); xmlWriter.WriteString("true"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("", "Left", null); xmlWriter.WriteString("0.25cm"); xmlWriter.WriteEndElement();
			xmlWriter.WriteStartElement("", "Height", null); xmlWriter.WriteString("0.75cm"); xmlWriter.WriteEndElement();
			// WriteString escapes the title text, so characters such as & or < are written as
			// entities.
			xmlWriter.WriteStartElement("", "Value", null); xmlWriter.WriteString(title); xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement(); // end Textbox
		}

		/// <summary>
		/// Writes one TableCell that wraps a single Textbox with a solid border, alignment, colors,
		/// weight, fixed padding and the value. A fontWeight of 0 is written as 100, and any other
		/// number, such as 700, is written as is. The color arguments may be plain #RRGGBB strings
		/// or whole expressions; both are written verbatim.
		/// </summary>
		private static void AddCell(XmlTextWriter xmlWriter, string name, string backgroundColor, string textColor, string textAlign, int fontWeight, int ZIndex, string value)
		{
			xmlWriter.WriteStartElement("", "TableCell", null);
			xmlWriter.WriteStartElement("", "ReportItems", null);

			xmlWriter.WriteStartElement("", "Textbox", null);
			xmlWriter.WriteAttributeString("Name", name);

			xmlWriter.WriteStartElement("", "ZIndex", null); xmlWriter.WriteString(ZIndex.ToString(CultureInfo.InvariantCulture)); xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement("", "Style", null);
			{
				xmlWriter.WriteStartElement("BorderStyle");
				{
					xmlWriter.WriteStartElement("Default"); xmlWriter.WriteString("Solid"); xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "TextAlign", null); xmlWriter.WriteString(textAlign); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "Color", null); xmlWriter.WriteString(textColor); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "BackgroundColor", null); xmlWriter.WriteString(backgroundColor); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "FontWeight", null);
				if (fontWeight == 0)
				{
					xmlWriter.WriteString("100");
				}
				else
				{
					xmlWriter.WriteString(fontWeight.ToString(CultureInfo.InvariantCulture));
				}
				xmlWriter.WriteEndElement();
				// Left padding is 20pt against 2pt on the other sides, which indents the text in
				// every cell.
				xmlWriter.WriteStartElement("", "PaddingLeft", null); xmlWriter.WriteString("20pt"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "PaddingBottom", null); xmlWriter.WriteString("2pt"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "PaddingRight", null); xmlWriter.WriteString("2pt"); xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("", "PaddingTop", null); xmlWriter.WriteString("2pt"); xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement(); // end Style

			xmlWriter.WriteStartElement("", "CanGrow", null); xmlWriter.WriteString("true"); xmlWriter.WriteEndElement();

			// The value goes in as text, so an empty string gives an empty cell and a leading =
			// makes the report treat it as an expression.
			xmlWriter.WriteStartElement("", "Value", null); xmlWriter.WriteString(value); xmlWriter.WriteEndElement(); // Cell contents
			xmlWriter.WriteEndElement(); // end Textbox

			xmlWriter.WriteEndElement(); // end ReportItems
			xmlWriter.WriteEndElement(); // end TableCell
		}
		#endregion

		/// <summary>
		/// Releases the three font families and the DataSet when disposing is true, including any
		/// families assigned through the properties. The flag is set either way, so any later call
		/// does nothing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// Only managed resources should be directly referenced from a pattern like this one.
					// Managed resources in this class.
					fontFamilyHeader.Dispose();
					fontFamilyBody.Dispose();
					_fontFamilyFooter.Dispose();
					dataSet.Dispose();
				}
			}
			this.disposed = true;
		}
	}
}
