// Stand-in for the program's hidden string tables. The real strings are hidden and stay hidden:
// every id returns the placeholder "#" + id, and nothing else.

namespace StringTable
{
    public static class StringTable
    {
        public static string GetString(int id) => "#" + id;
        public static string dVhNE0iC6y(int id) => "#" + id;
    }
}

namespace ResourceStrings
{
    public static class Strings
    {
        public static string GetString(int id) => "#" + id;
    }
}

namespace StringResources
{
    public static class Strings
    {
        public static string GetString(int id) => "#" + id;
    }
}

public static class Strings
{
    public static string GetString(int id) => "#" + id;
}
