/*
 * Extends the script engine contract for code-based engines: header, footer and full code text,
 * compile and runtime reference lists, an assembly path, namespace imports and a WinForms plot
 * control.
 */
using Cymevio.Scripting.Framework;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cymevio.Scripting.Engine
{
    public interface INetScriptEngine : IScriptEngine
    {
        bool FullScript { get; }
        string AssemblyPath { get; set; }
        string HeaderCode { get; set; }
        string FooterCode { get; set; }
        string FullCode { get; set; }
        List<string> References { get; set; }
        List<string> RuntimeReferences { get; set; }

        string AllCode(string code);
        void AddNamespace(string namespaceName);
        UserControl GetPlotControl();
    }
}
