/*
 * Holds the inputs for one code generation run: the tables, the template and output folders, and
 * the target language, which defaults to Custom.
 */
using System.Collections.Generic;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class CodeFactorySettings
    {
        public List<string> tableList;
        public string templateFolder;
        public string outputFolder;
        public Language TargetLanguage = Language.Custom;
    }
}
