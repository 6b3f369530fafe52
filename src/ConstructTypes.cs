/// <summary>
/// Kinds of buildable object.
/// </summary>
public enum ConstructTypes
{
    Generic
}
