/*
 * Wraps one name string in a positional record with value-based equality.
 */
namespace Melteria.NameTranslator;

public record TranslationRequestDto(string Name);
