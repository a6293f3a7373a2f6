using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Example Development Database Library")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Software Corporation")]
[assembly: AssemblyProduct("Example Development Database Library")]
[assembly: AssemblyCopyright("Copyright Example Development Team @ 2011")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("13.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

[assembly: AssemblyDelaySign(false)]
[assembly: AssemblyKeyName("")]
