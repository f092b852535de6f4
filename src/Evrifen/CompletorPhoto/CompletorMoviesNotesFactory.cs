/*
 * Collects movies and runs GoogleMovieWebPageParser on them. Compute asks the subclass's GetMovies
 * for a list, builds the parser from it and calls Parse. One subclass pages through projected
 * movies using Start and OffSet, keeping only movies without external notes; the other takes this
 * week's projected movies unfiltered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using BatchCompletor;
using BatchCompletor.MoviesNotes;
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using NLog;

namespace Evrifen.CompletorPhoto
{
    public abstract class CompletorMoviesNotesFactory : CompletorFactory
    {
        protected CompletorMoviesNotesFactory(int start, int offset) : base(start, offset)
        {
        }

        protected abstract List<Cinema> GetMovies();

        public override void Compute()
        {
            List<Cinema> movies = GetMovies();

            // ToList hands the parser a new list, separate from the one GetMovies returned.
            var parser = new GoogleMovieWebPageParser(movies.ToList());
            parser.Parse();
        }
        
    }


    public class CompletorAllMoviesNotesFactory : CompletorMoviesNotesFactory
    {
        public CompletorAllMoviesNotesFactory(int start, int offset) : base(start, offset)
        {
        }

        protected override List<Cinema> GetMovies()
        {
            // The notes filter runs on the page already returned, so the result can be shorter
            // than that page.
            var movies = MongoContext.Instance.CinemaFactory.GetProjectedMovies(DateTime.MinValue, DateTime.MinValue, Start, OffSet).Where(a => a.ExternalNotes == null || !a.ExternalNotes.Any());
            return movies.ToList();
        }
    }

    public class CompletorThisWeekMoviesNotesFactory : CompletorMoviesNotesFactory
    {
        public CompletorThisWeekMoviesNotesFactory(int start, int offset) : base(start, offset)
        {
        }

        protected override List<Cinema> GetMovies()
        {
            // Start and OffSet are not used here.
            var movies = MongoContext.Instance.CinemaFactory.GetMoviesProjectedThisWeek();
            return movies.ToList();
        }
    }
}
