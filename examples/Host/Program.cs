// Example host: creates the plug-in as iikoFront does on load, and disposes it on Enter or end of input.
public static class Program
{
    public static void Main()
    {
        // The using block disposes the plug-in even when ReadLine throws.
        using (new Plugin.EntryPoint())
            System.Console.ReadLine();
    }
}
