/*
 * Supplies the movie list for the on-display notes mode from the bot service's cinema filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BatchCompletor;
using Common.SharedObject.Cinema;
using Evrifen.CompletorPhoto;

namespace Evrifen.CompletorPhoto
{
    public class CompletorOndisplayMoviesNotesFactory : CompletorMoviesNotesFactory
    {
       

        public CompletorOndisplayMoviesNotesFactory(int start, int offset) : base(start, offset)
        {
        }

        protected override List<Cinema> GetMovies()
        {
            // The date window runs from two months before now up to now, both read from the local
            // clock.
            return BotServiceProxy.Instance.Client.GetCinemasByFilter(null, null, DateTime.Now.AddMonths(-2), DateTime.Now, null,null, 0, 400).ToList();
        }
    }
}
