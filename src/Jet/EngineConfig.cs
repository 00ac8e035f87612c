/*
 * Compile-time switches and an asset path root for the engine's loaders, debug logging and SVG
 * animation.
 */
namespace Jet
{
    public class EngineConfig
    {
        /// <summary>
        /// Unlike the constants below, this is a mutable static, so it can be changed at run time.
        /// </summary>
        public static string ASSET_MANAGER_ROOT = "AssetManager/";

        // flag to enable debug logging of the engine xml loader code
        public const bool DEBUG_PARSE = false;

        public const bool DEBUG_HTTP = false;

        public const bool DEBUG_ANALYTICS = false;

        public const bool DEBUG_FACEBOOK = false;

        public const bool USE_AEB_SVG = true;

        public const bool SVG_DEBUG_LOAD_TIMES = true;

        public const bool SVG_PARSE_DEBUG_LOGS = false;

        public const bool SVG_CLAMP_ANIMATION_DELTA = true;

        /// <summary>
        /// Upper limit used together with SVG_CLAMP_ANIMATION_DELTA.
        /// </summary>
        public const float SVG_MAX_ANIMATION_DELTA = 0.08f;
    }
}
