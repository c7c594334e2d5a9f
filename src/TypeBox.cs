/// <summary>
/// Box kinds: normal, explosive or treasure.
/// </summary>
public enum TypeBox { normal, explosive, treasure }
