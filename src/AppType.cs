/// <summary>
/// Declares two AppType values, each name joining a store and an iOS variant.
/// </summary>
public enum AppType
{
        GooglePlay_iOsFree,
        Amazon_iOsFull,
}
