/// <summary>
/// Serialized setting of VALVIVEXResize, which reads none of it; no value is named in the code.
/// </summary>
public enum ConvertTo
{
}
