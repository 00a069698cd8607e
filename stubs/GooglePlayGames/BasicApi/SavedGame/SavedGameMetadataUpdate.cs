// Stand-in for GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate (Google Play Games plugin): the metadata changes a commit makes (null = unchanged).
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }

        public byte[] UpdatedPngCoverImage { get; private set; }

        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public struct Builder
        {
            private SavedGameMetadataUpdate _update;

            public Builder WithUpdatedDescription(string description)
            {
                _update.UpdatedDescription = description;
                return this;
            }

            public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
            {
                _update.UpdatedPngCoverImage = newPngCoverImage;
                return this;
            }

            /// <summary>
            /// This stub accepts any TimeSpan; the plugin throws InvalidOperationException for a
            /// time over ulong.MaxValue milliseconds.
            /// </summary>
            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                _update.UpdatedPlayedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return _update;
            }
        }
    }
}
