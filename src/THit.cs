/// <summary>
/// Hit kinds; Scenes uses smash for crushing and ice for the shield.
/// </summary>
public enum THit { normal, fire, explosion, lava, smash, ice }
