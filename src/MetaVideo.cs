namespace Core.AlgoFormat
{
    using System;

    /// <summary>
    /// The parameterless constructor leaves VideoId and PlayListId null until an initializer sets
    /// them. Equality compares both strings by value.
    /// </summary>
    [Serializable]
    public record MetaVideo
    {
        /// <summary>
        /// Initializes a new instance of <see cref="MetaVideo"/> type.
        /// </summary>
        public MetaVideo()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of <see cref="MetaVideo"/> type.
        /// </summary>
        /// <param name="videoId">Video id</param>
        /// <param name="playListId">Play list id</param>
        public MetaVideo(string videoId, string playListId)
        {
            VideoId = videoId;
            PlayListId = playListId;
        }
        
        /// <summary>
        /// Gets or initializes the YouTube video identifier
        /// </summary>
        public string VideoId { get; init; }
        
        /// <summary>
        /// Gets or initializes the YouTube playlist identifier
        /// </summary>
        public string PlayListId { get; init; }
    }
}
