using System.Collections.Generic;

namespace Zalrevik
{
    /// <summary>
    /// Property sources in resolution order.
    /// </summary>
    public interface PropertySources : IEnumerable<PropertySource>
    {
    }
}
