using Volo.Abp.Modularity;

namespace Melteria.NameTranslator;

/// <summary>
/// The module's shared domain part.
/// </summary>
public class NameTranslatorDomainSharedModule : AbpModule
{
}
