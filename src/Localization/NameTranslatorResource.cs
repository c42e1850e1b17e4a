namespace Melteria.NameTranslator.Localization;

/// <summary>
/// The module's texts, in NameTranslatorResource.resx.
/// </summary>
public class NameTranslatorResource
{
}
