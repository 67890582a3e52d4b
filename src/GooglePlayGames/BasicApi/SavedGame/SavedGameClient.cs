namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Specifies the behavior to use when a saved games conflict is encountered.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Use the saved game that has the longest total playtime.
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// Use the originally specified saved game.
        /// </summary>
        UseOriginal,

        /// <summary>
        /// Use the alternative (unmerged) saved game.
        /// </summary>
        UseUnmerged,
    }

    /// <summary>
    /// Status codes for opening a SavedGame.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// Request was successful.
        /// </summary>
        Success = 1,   // VALID
        /// <summary>
        /// The request timed out.
        /// </summary>
        TimeoutError = -1,   // TIMEOUT
        /// <summary>
        /// An internal error occurred.
        /// </summary>
        InternalError = -2,   // INTERNAL_ERROR
        /// <summary>
        /// The request did not complete due to an authentication error.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// An error occured making the request
        /// </summary>
        BadInputError = -4,
    }

    /// <summary>
    /// Status codes for resolving a saved game conflict.
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// A saved game was selected.
        /// </summary>
        SavedGameSelected = 1,
        /// <summary>The user closed the UI using the "X" (close) button.</summary>
        UserClosedUI = 2,
        /// <summary>
        /// An internal error occurred.
        /// </summary>
        InternalError = -1,   // INTERNAL_ERROR
        /// <summary>
        /// The request timed out.
        /// </summary>
        TimeoutError = -2,   // TIMEOUT
        /// <summary>
        /// The request did not complete due to an authentication error.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// The request did not complete due to an error with the UI. Typically
        /// starting the UI a second time without closing the first instance
        /// would cause this.
        /// </summary>
        BadInputError = -4,
    }

    /// <summary>
    /// Metadata of a saved game.
    /// </summary>
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Gets a value indicating whether the saved game is open.
        /// </summary> <returns><c>true</c> if this instance is open; otherwise, <c>false</c>.</returns>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename for this saved game. This is a developer supplied non-unique identifier.
        /// </summary> <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the description.
        /// </summary> <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets a URL to the user generated cover image.
        /// This isn't the actual bits representing the image, but a URI to the data.
        /// Can be <c>null</c> if no cover image is set.
        /// </summary> <value>The URL to the image.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total amount of time this saved game has been played.
        /// </summary>
        System.TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the last modified time of the saved game. Represented in local time.
        /// </summary>
        System.DateTime LastModifiedTimestamp { get; }
    }

    /// <summary>Resolver for conflicting saved games.</summary>
    /// <remarks>
    /// When there is a conflict in opening a saved game, this object is passed
    /// to the complete OpenCallback for resolving the conflict.
    /// </remarks>
    public interface IConflictResolver
    {
        /// <summary> Chooses the metadata to resolve the conflict. </summary>
        /// <param name="chosenMetadata"> The chosen metadata to use.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    /// <summary>
    /// Delegate for resolving conflicts with saved games.
    /// </summary>
    /// <param name="resolver">A resolver object that is used to select the proper metadata.</param>
    /// <param name="original">The original snapshot.</param>
    /// <param name="originalData">The bits of the original snapshot.</param>
    /// <param name="unmerged">The alternate snapshot.</param>
    /// <param name="unmergedData">The bits of the alternate snapshot.</param>
    public delegate void ConflictCallback(
            IConflictResolver resolver,
            ISavedGameMetadata original,
            byte[] originalData,
            ISavedGameMetadata unmerged,
            byte[] unmergedData);

    /// <summary>
    /// Enumeration of data sources that can be used when reading data from a saved game.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the cache if possible, otherwise retrieve from the network and cache it.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read from the network only, invalidating any cached data.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
