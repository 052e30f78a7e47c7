/*
 * Stores an element name and argument, both set once at construction.
 */
using System.Collections.Generic;

public class ListTree
{
    public string ElementName { get; }
    public string ElementArgument { get; }
    /// <summary>
    /// Starts empty; callers add to this list after construction.
    /// </summary>
    public List<string> ForIOs { get; } = new List<string>();

    public ListTree(string ElementName, string ElementArgument)
    {
        this.ElementName = ElementName;
        this.ElementArgument = ElementArgument;
    }
}
