// Stand-in for the program's hidden string table, whose data is not part of this source.
// It reveals nothing: every entry reads as its own id in decimal ("39289").
namespace QuadeRio
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
