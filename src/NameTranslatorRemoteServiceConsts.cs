/*
 * Names for the module's remote service and for the module itself.
 */
namespace Melteria.NameTranslator;

public class NameTranslatorRemoteServiceConsts
{
    public const string RemoteServiceName = "NameTranslator";

    public const string ModuleName = "nameTranslator";
}
