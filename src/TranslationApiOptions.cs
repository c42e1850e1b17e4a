/*
 * Settings bound from the TranslationApi configuration section: Token, AssistantId and Uri.
 */
namespace Melteria.NameTranslator;

public class TranslationApiOptions
{
    public string Token { get; set; }
    public string AssistantId { get; set; }
    public string Uri { get; set; }
}
