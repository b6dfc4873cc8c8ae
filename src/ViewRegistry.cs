/// <summary>
/// Screens by key: their definitions and the instances made from them; ViewFactory is the bound one.
/// </summary>
public interface ViewRegistry
{
    void AddView(object name, object view);

    void RemoveView(object name);

    object GetView(object name);

    object CheckView(object name);

    ViewDefinition GetViewDef(object name);

    void AddViewDef(object name, System.Type type);

    void AddViewDef(object name, System.Type type, object prefabOrLocation);
}
