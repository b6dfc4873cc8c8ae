/// <summary>
/// Parameterless callback, such as the ad services' onSuccess handler.
/// </summary>
public delegate void VoidCallback();
