/*
 * Base for members whose applied custom attributes can be listed.
 */
namespace Core.AlgoFormat.Compose.ReflectionProxy;

public interface IReflectionMemberProxy
{
    IList<IReflectionCustomAttributeProxy> GetCustomAttributes();
}
