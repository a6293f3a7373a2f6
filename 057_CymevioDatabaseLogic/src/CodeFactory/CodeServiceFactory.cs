/*
 * Maps a Language value to an ICodeService: CSharp and Java each get a new service instance, and
 * any other value throws an Exception.
 */
using System;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class CodeServiceFactory
    {
        public static ICodeService CreateCodeService(Language lang)
        {
            switch (lang)
            {
                case Language.CSharp:
                    return new CSharpCodeService();
                case Language.Java:
                    return new JavapCodeService();
                default:
                    throw new Exception("Could not find desired code service.");
            }
        }
    }
}
