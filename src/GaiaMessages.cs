/// <summary>
/// Holds one message's title, body text and link as three public strings.
/// </summary>
public class GaiaMessages
{
    public string title;
    public string bodyContent;
    public string url;
}
