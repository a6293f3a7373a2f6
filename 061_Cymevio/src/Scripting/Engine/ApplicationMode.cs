/*
 * Five modes: full, from-SSDL, entity class or view generation, or artifact validation.
 */
namespace Cymevio.Scripting.Engine
{
    public enum ApplicationMode
    {
        FullGeneration,
        FromSsdlGeneration,
        EntityClassGeneration,
        ViewGeneration,
        ValidateArtifacts,
    }
}
