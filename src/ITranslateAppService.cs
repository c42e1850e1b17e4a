/*
 * Application service contract that takes a translation request and returns the parsed source and
 * target names.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace Melteria.NameTranslator;

public interface ITranslateAppService : IApplicationService
{
    Task<NameTranslationParser.TranslationResponse> TranslateAsync(TranslationRequestDto request);
}
