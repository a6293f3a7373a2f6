namespace Cymevio.Language.Framework
{
    /// <summary>
    /// Languages of the editors and script engines. The upper-case members name the syntax
    /// definitions the text editor loads by member name; the spellings that mean the same .NET
    /// language share its value.
    /// </summary>
    public enum Language
    {
        None,
        CSharp,
        Csharp = CSharp,
        CSHARP = CSharp,
        BaseCShartp,
        CSharpLinq,
        CSharpScript,
        VBNet,
        VBNET = VBNet,
        VisualBasic = VBNet,
        FSharp,
        FSHARP,
        JAVA,
        JavaScript,
        JScript,
        Python,
        PYTHON,
        RUBY,
        LISP,
        COBOL,
        R,
        Octave,
        Kotlin,
        SPSS,
        Prism,
        Sql,
        SQl,
        SQL,
        Json,
        JSON,
        Xml,
        XML,
        HTML,
        CSV,
        Jql,
        Workflow,
        Pivot,
        NUC,
        ScriptLang,
        SqlQueryLang,
        JsonQueryLang
    }
}
