/*
 * Holds permission name constants, and GetAll uses reflection to collect every public constant
 * here and in nested classes.
 */
using Volo.Abp.Reflection;

namespace Melteria.NameTranslator.Permissions;

public class NameTranslatorPermissions
{
    public const string GroupName = "NameTranslator";

    public static string[] GetAll()
    {
        return ReflectionHelper.GetPublicConstantsRecursively(typeof(NameTranslatorPermissions));
    }
}
