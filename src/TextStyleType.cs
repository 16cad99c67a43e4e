/// <summary>
/// Lists three text style kinds: Title, Button and Label.
/// </summary>
public enum TextStyleType
{
    Title,
    Button,
    Label
}
