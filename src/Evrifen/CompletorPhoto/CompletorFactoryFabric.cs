/*
 * Maps each completion mode string to a constructor of the matching CompletorFactory, so a mode
 * name plus start and offset yields a fresh factory on every call.
 */
using System;
using System.Collections.Generic;
using BatchCompletor.CompletorPhoto;
using Evrifen.CompletorPhoto;
using Evrifen.EvrifenUser;

namespace Evrifen.CompletorPhoto
{
public class CompletorFactoryFabric : Dictionary<string, Func<int, int, CompletorFactory>>
{
    public static CompletorFactoryFabric Instance { get; } = new CompletorFactoryFabric();
    public CompletorFactoryFabric()
    {
        // Add throws on a repeated key, so the five mode strings must stay distinct for the shared
        // instance to be built.
        Add(CompletorProcessorMode.CompleteProfilePhoto,
            (start, offset) => new CompletorProfilPhotoFactory(start, offset));
        Add(CompletorProcessorMode.CompleteEvrifenUserProfile,(start,offset) => new CompletorEvrifenUserProfileFactory(start,offset));

        Add(CompletorProcessorMode.CompleteNoteMovie,(start, offset) => new CompletorAllMoviesNotesFactory(start, offset));

        Add(CompletorProcessorMode.CompleteNoteMovieOnDisplay,(start, offset) => new CompletorOndisplayMoviesNotesFactory(start, offset));

        Add(CompletorProcessorMode.CompleteNoteMovieThisWeek,(start,offset) => new CompletorThisWeekMoviesNotesFactory(start, offset));

    }

    public CompletorFactory Get(string mode, int start, int offset)
    {
        // An unregistered mode makes the indexer throw KeyNotFoundException.
        return this[mode](start, offset);
    }
}
}
