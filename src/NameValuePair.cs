/// <summary>
/// Holds a name and a value, both fixed at construction.
/// </summary>
public class NameValuePair
{
    public string Name { get; }
    public string Value { get; }

    public NameValuePair(string Name, string Value)
    {
        this.Name = Name;
        this.Value = Value;
    }
}
