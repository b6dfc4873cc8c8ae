/*
 * Base for raw metadata items, holding the JSON element GameDefManager attaches.
 */
using LitJson;

public class RawDefBased
{
    public JsonData __SourceData__;
}
