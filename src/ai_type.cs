/// <summary>
/// The rival kinds, in the order of AiBehave's AiBehaviour list.
/// </summary>
public enum ai_type
{
    Normal,
    Search,
    Petrol
}
