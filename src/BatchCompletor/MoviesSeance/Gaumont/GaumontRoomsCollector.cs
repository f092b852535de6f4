/*
 * Collects distinct room names process-wide under a lock and can join them into one
 * newline-separated string.
 */
using System.Collections.Generic;
using System.Linq;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public static class GaumontRoomsCollector
    {
        private static readonly object Locker = new object();

        public static List<string> Rooms { get; set; }

        public static void AddRoom(string room)
        {
            lock (Locker)
            {
                if (Rooms == null) Rooms = new List<string>();
                if (Rooms.All(a => a != room)) Rooms.Add(room);
            }
        }

        public static string GetAllRooms()
        {
            // Aggregate throws when Rooms is null or empty, which is the case if no room has been
            // added.
            return Rooms.Aggregate((a, b) => a + "\n" + b);
        }
    }
}
