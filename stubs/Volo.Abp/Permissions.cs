// Stand-in for Volo.Abp.Authorization.Abstractions, not served here.
using System.Collections.Generic;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;

namespace Volo.Abp.Authorization.Permissions;

public abstract class PermissionDefinitionProvider : ITransientDependency
{
    public abstract void Define(IPermissionDefinitionContext context);
}

public interface IPermissionDefinitionContext
{
    PermissionGroupDefinition AddGroup(string name, LocalizableString displayName);
}

public class PermissionDefinitionContext : IPermissionDefinitionContext
{
    public Dictionary<string, PermissionGroupDefinition> Groups { get; } = new();

    public PermissionGroupDefinition AddGroup(string name, LocalizableString displayName)
    {
        // Here a repeated name replaces the group; Volo.Abp throws for an existing group name.
        return Groups[name] = new PermissionGroupDefinition(name, displayName);
    }
}

public record PermissionGroupDefinition(string Name, LocalizableString DisplayName);
