/*
 * Builds the renderer and the engine for script modules, choosing them by the start of the module
 * name. GetScriptEngine first picks a renderer from the name prefix, then wraps it in an engine:
 * "RSta" names get an RScriptEngine, and every other name gets a plain InterpreterScriptEngine.
 * GetRenderer returns a new RScriptRenderer on each call.
 */
using Torrato.Business.R.Engine;
using Cymevio.Business.RProject.Engine;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Engine.Interpreter;
using Cymevio.Scripting.GraphViz.Engine;
using Cymevio.Scripting.Python.Engine;

namespace Cymevio.Board.Core.Logic
{
	public class ScriptEngineFactory
	{
        public static InterpreterScriptRenderer GetRenderer(string modName, string fileName)
        {
            InterpreterScriptRenderer ser = new RScriptRenderer();
            return ser;
        }

        public static InterpreterScriptEngine GetScriptEngine(string modName, string fileName,
            string exePath, IFrameworkServiceProvider ifsp)
        {
            InterpreterScriptRenderer ser = null;
            InterpreterScriptEngine see = null;

            // Prefixes are tested in this order with case-sensitive StartsWith, and the first
            // match wins, so "JavaFx" gets the Java renderer. A name that matches none leaves ser
            // null when it is handed to the engine, and a null modName throws.
            if (modName.StartsWith("RSta"))
            {
                ser = new RScriptRenderer();
            }
            else if (modName.StartsWith("Python"))
            {
                ser = new PythonScriptRenderer();
            }
            else if (modName.StartsWith("Julia"))
            {
                ser = new JuliaScriptRenderer();
            }
            else if (modName.StartsWith("Kotlin"))
            {
                ser = new KotlinScriptRenderer();
            }
            else if (modName.StartsWith("Java"))
            {
                ser = new JavaScriptRenderer();
            }
            else if (modName.StartsWith("GraphViz"))
            {
                ser = new GraphVizScriptRenderer();
            }

            // This repeats the first prefix test, so an "RSta" name gets both the R renderer and
            // the R engine.
            if (modName.StartsWith("RSta"))
            {
                see = new RScriptEngine(exePath, ifsp, ser);
            }
            else
            {
                see = new InterpreterScriptEngine(exePath, ifsp, ser);
            }
            return see;
        }
    }
}
