/// <summary>
/// Materials a resource is made of.
/// </summary>
public enum EnumMaterial
{
    Fusta,
    Termic,
    Carn,
    Mineral,
    Agricultor,
    Peix
}
