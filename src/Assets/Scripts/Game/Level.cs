/// <summary>
/// Three level identifiers, serializable so Unity can show and save them.
/// </summary>
[System.Serializable]
public enum LEVEL
{
    LEVEL1,
    LEVEL2,
    LEVEL3
}
