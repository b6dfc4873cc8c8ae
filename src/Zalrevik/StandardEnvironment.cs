/*
 * A concrete environment that adds nothing to AbstractEnvironment's property and profile handling.
 */
namespace Zalrevik
{
    public class StandardEnvironment: AbstractEnvironment
    {
        
    }
}
