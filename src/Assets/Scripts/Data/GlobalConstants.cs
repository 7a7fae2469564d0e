using UnityEngine;

namespace Assets.Scripts.Data
{
    public static class GlobalConstants
    {
        public const string VersionName = "1.0";
        public const int VersionCode = 1;

        /// <summary>
        /// Checkpoint i spans i * CheckpointBaseSize points: 10, 20, 30, so index 3 starts at 60.
        /// </summary>
        public const int CheckpointBaseSize = 10;

        /// <summary>
        /// Reaching this checkpoint index (or passing it) unlocks ghost mode.
        /// </summary>
        public const int GhostModeUnlockPackIndex = 3;

        /// <summary>
        /// Most kernels that can pop in one pot; spawning stops there.
        /// </summary>
        public const int MaxPopcorns = 100;

        /// <summary>
        /// Coins the game-over coins row adds for a watched video.
        /// </summary>
        public const int VideoAdRewardCoins = 20;

        /// <summary>
        /// Edge of the cube a popped popcorn is taken to fill, in world units.
        /// </summary>
        public const float PopcornSize = 0.5f;

        /// <summary>
        /// Most recent fill results kept per pot in the saved statistics.
        /// </summary>
        public const int MaxPotStatsHistory = 20;

        /// <summary>
        /// Lowest pot height in world units; spawners pick between it and their MaxPotHeight (8.4).
        /// </summary>
        public const float MinPotHeight = 4f;

        /// <summary>
        /// Lowest scale a spawned pot gets, whatever its own MinScaleMultiplier.
        /// </summary>
        public const float MinPotScale = 0.5f;

        /// <summary>
        /// How far, in world units, a pot cover may move before the fill check waits for it to
        /// settle.
        /// </summary>
        public const float PotCoverMovementThreshold = 0.1f;

        /// <summary>
        /// Fade-in time of a screen, in seconds.
        /// </summary>
        public const float ScreenIntroDuration = 0.3f;

        public const string NoInternetMsg = "No internet connection. Please try again later.";

        public const string ReviveStorageKey = "ReviveAvailable";

        /// <summary>
        /// What the camera shows, in world units, centred on the origin: 10 wide on a 9:16
        /// portrait screen (1080x1920), so 160/9 tall, from an orthographic size of 80/9. Objects
        /// live on the z 0 plane, so the depth is 0. Callers move the centre onto the camera.
        /// </summary>
        public static readonly Bounds ScreenAreaInUnits = new Bounds(Vector3.zero, new Vector3(10f, 160f / 9f, 0f));
    }
}
