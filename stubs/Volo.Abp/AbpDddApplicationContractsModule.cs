// Stand-in for Volo.Abp.Ddd.Application.Contracts, not served here.
using Volo.Abp.Modularity;

namespace Volo.Abp.Application;

public class AbpDddApplicationContractsModule : AbpModule
{
}
