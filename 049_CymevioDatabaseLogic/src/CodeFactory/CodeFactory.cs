/*
 * Maps a Language value to an ICodeService that supplies an output file extension and a type-name
 * mapping for template columns. CodeFactoryManager asks the factory for a service once per run and
 * passes it down to the template conversion steps.
 */
using System;


namespace Cymevio.Database.Logic.CodeFactory
{
    /// <summary>
    /// Each generation run uses one service; its GetCodeType result is what replaces _FieldType for
    /// each column.
    /// </summary>
    public interface ICodeService
    {
        string GetFileExtension { get; }

        /// <summary>
        /// Receives a DataColumn's DataType during column expansion.
        /// </summary>
        string GetCodeType(Type type);
    }

    #region AspNetCodeService

    /// <summary>
    /// This property hides the base one; the class re-implements ICodeService so calls through
    /// the interface return the ASP.NET extension.
    /// </summary>
    public class AspNetCodeService : CSharpCodeService, ICodeService
    {
        public string GetFileExtension
        {
            get { return ".aspx"; }
        }
    }

    #endregion

    #region VBNetCodeService

    public class VBNetCodeService : ICodeService
    {
        public string GetFileExtension
        {
            get { return ".vb"; }
        }

        public string GetCodeType(Type type)
        {
            // Uses the CLR full name, so an int column yields System.Int32.
            return type.FullName;
        }
    }

    #endregion

    #region CustomCodeService

    public class CustomCodeService : ICodeService
    {
        public string GetFileExtension
        {
            // Returns a bare dot with no extension name after it.
            get { return "."; }
        }

        public string GetCodeType(Type type)
        {
            return type.FullName;
        }
    }

    #endregion

    public enum Language
    {
        CSharp,
        ASPNET,
        Java,
        Python,
        Ruby,
        PHP,
        VBNet,
        Custom,
    }

    public class CodeServiceFactory
    {
        /// <summary>
        /// Ruby has no case of its own, so it falls to the default branch and gets a
        /// CommonCodeService, as does any integer cast to Language that is outside the enum.
        /// </summary>
        public static ICodeService CreateCodeService(Language lang)
        {
            switch (lang)
            {
                case Language.CSharp:
                    return new CSharpCodeService();

                case Language.ASPNET:
                    return new AspNetCodeService();

                case Language.Java:
                    return new JavaCodeService();

                case Language.PHP:
                    return new PhpCodeService();

                case Language.Python:
                    return new PythonCodeService();

                case Language.VBNet:
                    return new VBNetCodeService();

                case Language.Custom:
                    return new CustomCodeService();

                default:
                    return new CommonCodeService();
            }
        }
    }
}
