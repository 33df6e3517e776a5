// Stand-in for the Lotus Notes host program (NotesSession, NotesDatabase): types only, the code
// declares fields of them.
namespace Domino
{
    public class NotesSession
    {
    }

    public class NotesDatabase
    {
    }
}
