/*
 * Adds the NameTranslator permission group with a display name localized through
 * NameTranslatorResource, and this provider adds no permissions to the group.
 */
using Melteria.NameTranslator.Localization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Localization;

namespace Melteria.NameTranslator.Permissions;

public class NameTranslatorPermissionDefinitionProvider : PermissionDefinitionProvider
{
    public override void Define(IPermissionDefinitionContext context)
    {
        context.AddGroup(NameTranslatorPermissions.GroupName, L("Permission:NameTranslator"));

    }

    private static LocalizableString L(string name)
    {
        return LocalizableString.Create<NameTranslatorResource>(name);
    }
}
