/// <summary>
/// Stands where the program hides its own strings: it decodes nothing and returns the text as given.
/// </summary>
public static class Module1
{
    public static string SERT(string text, int key)
    {
        return text;
    }
}
