// Stand-in for UnityEngine.ParticleSystem: nothing is drawn, Play only starts nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
