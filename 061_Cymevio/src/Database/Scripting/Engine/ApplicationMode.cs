/*
 * Lists generation and validation modes, numbered implicitly from FullGeneration at 0.
 */
namespace Cymevio.Database.Scripting.Engine
{
    public enum ApplicationMode
    {
        FullGeneration,
        FromSsdlGeneration,
        EntityClassGeneration,
        ViewGeneration,
        ValidateArtifacts
    }
}
