/*
 * Project file entry for a web page that starts with a numbered default name and the demo HTML
 * template as its data.
 */
using System.Security.AccessControl;

using Cymevio.Common.Data;

namespace Cymevio.Business.Web.Module
{
    public class WebPageFile : FileInfoData
    {
        /// <summary>
        /// Shared by all instances and never reset: the first file is Page1, the next Page2.
        /// </summary>
        public static int NameCounter = 1;

        public WebPageFile()
        {
            Name = "Page" + NameCounter.ToString();
            NameCounter++;
            FileData = Demo;
        }

        public static readonly string Demo = @"
<!doctype html>
<html>
<head>
<title>MyTitle</title>
    <meta charset='utf-8'>
    <link rel='stylesheet' href='https://fonts.googleapis.com/css?family=Anaheim'>
    <style>
      body {
        font-family: 'Anaheim', serif;
        font-size: 12px;
      }
    </style>
</head>
<body style='background-color:powderblue;'>

<h1>This is a heading</h1>
<p>This is a paragraph.</p>

</body>
</html>

";
    }
}
