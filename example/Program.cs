/*
 * Builds the application from the module with the output folder as configuration base, and
 * InitializeAsync must finish before any service is resolved. Permissions are defined into a fresh
 * context that only this program reads, and each argument becomes one request whose parsed reply
 * is printed through ToFriendlyString.
 */
using System;
using Melteria.NameTranslator;
using Melteria.NameTranslator.Permissions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Volo.Abp;
using Volo.Abp.Authorization.Permissions;

// Loads the module, prints its permission group and translates each name given.
using var application = await AbpApplicationFactory.CreateAsync<NameTranslatorApplicationContractsModule>(options =>
    options.Configuration.BasePath = AppContext.BaseDirectory);
await application.InitializeAsync();
var services = application.ServiceProvider;

var permissions = new PermissionDefinitionContext();
services.GetRequiredService<NameTranslatorPermissionDefinitionProvider>().Define(permissions);
// The indexer throws KeyNotFoundException when the provider added no group under GroupName.
var group = permissions.Groups[NameTranslatorPermissions.GroupName];
Console.WriteLine($"Permission group: {group.Name} ({group.DisplayName.Localize(services.GetRequiredService<IStringLocalizerFactory>())})");
Console.WriteLine($"Permissions: {string.Join(", ", NameTranslatorPermissions.GetAll())}");

foreach (var name in args)
{
    Console.WriteLine((await services.GetRequiredService<ITranslateAppService>().TranslateAsync(new TranslationRequestDto(name))).ToFriendlyString());
}
