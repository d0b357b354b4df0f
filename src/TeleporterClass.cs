/// <summary>
/// Pairs an integer position x1, y1 with a string key; the parameterless constructor gives 0, 0 and
/// an empty key.
/// </summary>
public class TeleporterClass
{
    public int x1;
    public int y1;
    public string key;

    public TeleporterClass()
    {
        x1 = y1 = 0;
        key = string.Empty;
    }

    public TeleporterClass(int sx1, int sy1, string keyy)
    {
        x1 = sx1;
        y1 = sy1;
        key = keyy;
    }
}
