/// <summary>
/// Kinds of article a resource is.
/// </summary>
public enum EnumArticle
{
    Generic
}
