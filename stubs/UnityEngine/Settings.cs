// Stand-in for the Unity engine (UnityEngine): QualitySettings and RenderSettings as stored
// values, with their enums.
namespace UnityEngine
{
    public enum QualityLevel { Fastest = 0, Good = 3, Fantastic = 5 }
    public enum AnisotropicFiltering { Disable = 0, Enable = 1 }
    public enum ShadowProjection { CloseFit = 0, StableFit = 1 }
    public enum BlendWeights { FourBones = 4 }

    public static class QualitySettings
    {
        static int level = (int)QualityLevel.Fantastic;

        public static int pixelLightCount;
        public static int masterTextureLimit;
        public static AnisotropicFiltering anisotropicFiltering;
        public static int antiAliasing;
        public static bool softVegetation;
        public static ShadowProjection shadowProjection;
        public static int shadowCascades;
        public static float shadowDistance;
        public static BlendWeights blendWeights;
        public static int vSyncCount;
        public static float lodBias;
        public static int maximumLODLevel;
        public static int particleRaycastBudget;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        /// <summary>
        /// Only stores the index here, so fields such as pixelLightCount and shadowDistance keep
        /// their values, while Unity's SetQualityLevel also applies that level's settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }

        internal static void ResetState()
        {
            level = (int)QualityLevel.Fantastic;
            pixelLightCount = 4; masterTextureLimit = 0; anisotropicFiltering = AnisotropicFiltering.Enable;
            antiAliasing = 0; softVegetation = true; shadowProjection = ShadowProjection.StableFit;
            shadowCascades = 4; shadowDistance = 150f; blendWeights = BlendWeights.FourBones; vSyncCount = 1;
            lodBias = 2f; maximumLODLevel = 0; particleRaycastBudget = 4096;
            RenderSettings.fog = false;
        }

        static QualitySettings() { ResetState(); }
    }

    public static class RenderSettings
    {
        public static bool fog;
    }
}
