/// <summary>
/// Horizontal text alignment choices: centered, left or right.
/// </summary>
public enum ALIGN_TEXT
{
    Center,
    Left,
    Right
}
