/// <summary>
/// Unity stores enum fields as integers, so reordering members changes saved values.
/// </summary>
public enum ArmorType
{
    Head,
    Torse,
    Shield
}
