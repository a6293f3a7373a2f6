/*
 * Holds the inputs for one code generation run: project name, output and template locations, the
 * table names and the target language. CodeFactoryManager overwrites TemplateFolder with a fresh
 * temp folder at the start of each run.
 */
using System.Collections.Generic;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class CodeFactorySettings
    {
        public string ProjectName = string.Empty;
        public string OutputFolder = string.Empty;
        public string TemplateFolder = string.Empty;
        public string TemplateFile = string.Empty;
        private List<string> _tableList = new List<string>();

        public List<string> TableList
        {
            get { return _tableList; }
            set { _tableList = value; }
        }

        private Language _TargetLanguage;

        public Language TargetLanguage
        {
            get { return _TargetLanguage; }
            set { _TargetLanguage = value; }
        }
    }
}
