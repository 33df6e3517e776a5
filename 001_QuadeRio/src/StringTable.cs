// Stand-in for the program's hidden string table, whose data is not part of this source.
// It reveals nothing: every entry reads as its own id in decimal ("39289"). The other names
// under which the files call the table (StringTable, ResourceStrings, StringStore, Strings,
// A.StringResources, Lang.Text) all point here.
namespace A
{
    public static class c5e019920cc7eddbbf04f695730ee8569
    {
        public static string cb06887924acfd9684115259de197c517(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string Get(int id)
        {
            return cb06887924acfd9684115259de197c517(id);
        }
    }

    public static class StringResources
    {
        public static string Get(int id)
        {
            return c5e019920cc7eddbbf04f695730ee8569.cb06887924acfd9684115259de197c517(id);
        }
    }
}

namespace Lang
{
    public static class Text
    {
        public static string Get(int id)
        {
            return A.c5e019920cc7eddbbf04f695730ee8569.cb06887924acfd9684115259de197c517(id);
        }
    }
}
