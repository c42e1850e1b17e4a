/*
 * Registers the module's contract layer with ABP, bringing in the shared domain, application
 * contracts and authorization modules, and binds TranslationApiOptions from configuration so the
 * options can be injected.
 */
using Melteria.NameTranslator.Permissions;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.Authorization;
using Volo.Abp.Modularity;

namespace Melteria.NameTranslator;

[DependsOn(
    typeof(NameTranslatorDomainSharedModule),
    typeof(AbpDddApplicationContractsModule),
    typeof(AbpAuthorizationModule)
)]
public class NameTranslatorApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // The assistant's settings come from the application's "TranslationApi" section.
        Configure<TranslationApiOptions>(context.Services.GetConfiguration().GetSection("TranslationApi"));
    }
}
